/*
 * Pitching record keys numbered 0 to 38 by position; shared names differ from HITTER_RECORD, e.g.
 * H1B is 10 here.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum PITCHER_RECORD
	{
		W,
		L,
		S,
		H,
		PE,
		NO,
		SH,
		CO,
		O,
		INNING,
		H1B,
		H2B,
		H3B,
		HR,
		HIT,
		K,
		BB,
		HBP,
		PR,
		ER,
		ERA,
		WHIP,
		WAVG,
		WP,
		P,
		HITAVG,
		KAVG,
		BBAVG,
		PAVG,
		RCHITAVG,
		RCHIT,
		RCO,
		LH_HITAVG,
		LH_HIT,
		LH_O,
		RH_HITAVG,
		RH_HIT,
		RH_O,
		GAME
	}
}
