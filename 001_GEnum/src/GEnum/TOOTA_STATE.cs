/*
 * States numbered by position, TS_NONE 0 through TS_RESULT 9, with TS_MAX 10.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum TOOTA_STATE
	{
		TS_NONE,
		TS_MENU,
		TS_WAITING,
		TS_PLAYER_INTRO,
		TS_PITCHER_WAIT,
		TS_SELECT_COURSE,
		TS_SELECT_CONTROL,
		TS_PITCHING,
		TS_HITTING,
		TS_RESULT,
		TS_MAX
	}
}
