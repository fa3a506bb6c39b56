/*
 * TYPE_PLAYER 0, TYPE_AI 1, and TYPE_MAX 2 as the count.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum NOTICE_PLAYTYPE
	{
		TYPE_PLAYER,
		TYPE_AI,
		TYPE_MAX
	}
}
