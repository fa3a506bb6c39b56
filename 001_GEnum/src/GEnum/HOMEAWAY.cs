/*
 * Sides: AWAY 0, HOME 1, NONE 2, so AWAY is the default.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum HOMEAWAY
	{
		AWAY,
		HOME,
		NONE
	}
}
