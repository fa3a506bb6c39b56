/*
 * Team record keys numbered 0 to 43 by position; shared names have other values than in
 * HITTER_RECORD or PITCHER_RECORD, e.g. H1B is 5.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum TEAM_RECORD
	{
		W,
		D,
		L,
		R,
		AB,
		H1B,
		H2B,
		H3B,
		HR,
		BB,
		HBP,
		K,
		SF,
		SB,
		PA,
		DP,
		HIT,
		HITAVG,
		OBP,
		SLG,
		OPS,
		S,
		H,
		O,
		PH1B,
		PH2B,
		PH3B,
		PHR,
		PBB,
		PHBP,
		PK,
		ER,
		PR,
		ERROR,
		ERA,
		WHIP,
		WAVG,
		PHIT,
		PHITAVG,
		PKAVG,
		PBBAVG,
		GAME,
		GAMECHA,
		PBBPHBP
	}
}
