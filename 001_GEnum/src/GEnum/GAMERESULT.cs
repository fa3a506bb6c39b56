/*
 * Game outcomes: WIN 0, LOSE 1, DRAW 2; WIN is the default.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum GAMERESULT
	{
		WIN,
		LOSE,
		DRAW
	}
}
