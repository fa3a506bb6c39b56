/*
 * WAIT 0, SWING_MISS 1, SWING_HIT 2, and MAX 3 as the count.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum eAI_HITTYPE
	{
		WAIT,
		SWING_MISS,
		SWING_HIT,
		MAX
	}
}
