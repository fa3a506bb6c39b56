/*
 * Nine judgment kinds numbered 0 to 8 alphabetically; TYPE_MAX is 9.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum JUDGMENTTYPE
	{
		TYPE_BALL,
		TYPE_CHANGE,
		TYPE_FOUL,
		TYPE_HOMERUN,
		TYPE_LOSE,
		TYPE_OUT,
		TYPE_SAFE,
		TYPE_STRIKE,
		TYPE_WIN,
		TYPE_MAX
	}
}
