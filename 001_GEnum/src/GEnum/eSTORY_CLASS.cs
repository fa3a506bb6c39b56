/*
 * NONE 0, then NORMAL, HARD, EXPERT at 1 to 3; MAX 4.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum eSTORY_CLASS
	{
		NONE,
		NORMAL,
		HARD,
		EXPERT,
		MAX
	}
}
