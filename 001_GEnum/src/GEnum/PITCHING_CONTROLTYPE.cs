/*
 * Six control schemes numbered 0 to 5, so TYPE_MAX is 6.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum PITCHING_CONTROLTYPE
	{
		TYPE_NEW,
		TYPE_DRAG_N_SORT,
		TYPE_DRAG_N_SORT_TIMMING,
		TYPE_DRAG_N_NEW,
		TYPE_DRAG_N_NEW_TIMMING,
		TYPE_ORIGIN,
		TYPE_MAX
	}
}
