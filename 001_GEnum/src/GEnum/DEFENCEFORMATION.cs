/*
 * Six formations numbered 0 to 5; NORMAL is 0, so it is the default.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum DEFENCEFORMATION
	{
		NORMAL,
		FORWARD,
		BACKWARD,
		LEFT,
		RIGHT,
		DOUBLEPLAY
	}
}
