/*
 * Twenty-two simulation outcomes numbered 0 to 21 with no count member; the fly-ball ones run LF,
 * RF, CF, and INFIELD_FLY_3B precedes INFIELD_FLY_2B.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum SIMULATION_STATUS
	{
		H1B,
		H2B,
		H3B,
		HR,
		HBP,
		BB,
		K_SWING,
		K_LOOKING,
		FLY_LF,
		FLY_RF,
		FLY_CF,
		INFIELD_P,
		INFIELD_B1,
		INFIELD_B2,
		INFIELD_B3,
		INFIELD_SS,
		INFIELD_FLY_P,
		INFIELD_FLY_C,
		INFIELD_FLY_1B,
		INFIELD_FLY_3B,
		INFIELD_FLY_2B,
		INFIELD_FLY_SS
	}
}
