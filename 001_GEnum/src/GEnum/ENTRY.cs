/*
 * FIRST is 1 and SECOND 2; default value 0 has no named member.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum ENTRY
	{
		FIRST = 1,
		SECOND
	}
}
