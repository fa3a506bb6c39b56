/*
 * Swing directions LEFT 0, CENTER 1, RIGHT 2; SWING_DIRECTION_MAX is 3.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum SWING_DIRECTION
	{
		SWING_DIRECTION_LEFT,
		SWING_DIRECTION_CENTER,
		SWING_DIRECTION_RIGHT,
		SWING_DIRECTION_MAX
	}
}
