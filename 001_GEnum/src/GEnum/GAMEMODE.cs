/*
 * Four serializable game modes numbered 0 to 3 in declared order.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum GAMEMODE
	{
		SEASON,
		WORLDMATCH,
		MISSION,
		HOMERUN
	}
}
