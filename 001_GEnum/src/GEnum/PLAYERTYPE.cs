/*
 * NONE 0, HITTER 1, PITCHER 2; NONE is the default.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum PLAYERTYPE
	{
		NONE,
		HITTER,
		PITCHER
	}
}
