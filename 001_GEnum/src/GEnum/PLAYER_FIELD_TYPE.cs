/*
 * PITCHER is 0 and HITTER 1 here, the reverse of PLAYERTYPE.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum PLAYER_FIELD_TYPE
	{
		PITCHER,
		HITTER,
		FIELDER,
		CATCHER,
		RUNNER
	}
}
