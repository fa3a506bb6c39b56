/*
 * Values equal inning numbers 1 to 9; default value 0 is unnamed.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum INNING
	{
		INNING_1 = 1,
		INNING_2,
		INNING_3,
		INNING_4,
		INNING_5,
		INNING_6,
		INNING_7,
		INNING_8,
		INNING_9
	}
}
