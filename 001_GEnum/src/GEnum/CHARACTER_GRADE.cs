/*
 * Seven grades numbered 0 to 6, so MAX is 7.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum CHARACTER_GRADE
	{
		NORMAL,
		RARE,
		SUPER_RARE,
		SPECIALSUPER_RARE,
		ULTRA_RARE,
		LEGEND_RARE,
		SPECIALLEGEND_RARE,
		MAX
	}
}
