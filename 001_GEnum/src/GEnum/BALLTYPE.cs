/*
 * Pitch kinds numbered 0 to 32 in declared order, so MAX is 33; the members ending in 2 start at
 * 25, right after MAGU_05.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum BALLTYPE
	{
		FOURSEAM,
		TWOSEAM,
		SINKER,
		CHANGEUP,
		SPLITTER,
		FORK,
		CURVE,
		SLIDER,
		RISINGFAST,
		SINKINGFAST,
		CIRCLECHANGEUP,
		CUTFAST,
		FALMBALL,
		SLOWCURVE,
		HSLIDER,
		VSLIDER,
		SPECIAL01,
		SPECIAL02,
		RANDOM,
		MA_02,
		MAGU_01,
		MAGU_02,
		MAGU_03,
		MAGU_04,
		MAGU_05,
		TWOSEAM2,
		SINKER2,
		CURVE2,
		SLIDER2,
		SINKINGFAST2,
		SLOWCURVE2,
		HSLIDER2,
		VSLIDER2,
		MAX
	}
}
