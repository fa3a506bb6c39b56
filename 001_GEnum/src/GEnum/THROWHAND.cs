/*
 * RIGHT 0 and LEFT 1, the same values as in HITTERPOSITION.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum THROWHAND
	{
		RIGHT,
		LEFT
	}
}
