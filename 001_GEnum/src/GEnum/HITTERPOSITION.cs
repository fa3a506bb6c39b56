/*
 * Batting sides: RIGHT 0, LEFT 1, and ALL 2 covering both.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum HITTERPOSITION
	{
		RIGHT,
		LEFT,
		ALL
	}
}
