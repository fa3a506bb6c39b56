/*
 * Roles numbered 0 to 2; NONE sits apart at 100, not 3.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum PITCHERTYPE
	{
		STARTING,
		RELIEF,
		FINISHING,
		NONE = 100
	}
}
