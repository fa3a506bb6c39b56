/*
 * Same seven grades and values as CHARACTER_GRADE; MAX is 7.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum EQUIP_GRADE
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
