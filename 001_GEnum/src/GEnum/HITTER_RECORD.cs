/*
 * Batting record keys numbered 0 to 33 by position, with no count member; inserting one shifts
 * every later value.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum HITTER_RECORD
	{
		H1B,
		H2B,
		H3B,
		HR,
		SB,
		HBP,
		BB,
		PA,
		RBI,
		RC,
		GAME,
		AB,
		HIT,
		DP,
		HITAVG,
		OBP,
		SLG,
		OPS,
		K,
		ERROR,
		SBF,
		SBAVG,
		RCHIT,
		RCAB,
		RCHITAVG,
		SF,
		BK,
		SBBLK,
		LP_AB,
		LP_HIT,
		RP_AB,
		RP_HIT,
		LP_HITAVG,
		RP_HITAVG
	}
}
