/*
 * Five record scopes numbered 0 to 4, so MAX is 5.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum RECORDTYPE
	{
		MULTI_SEASON,
		MULTI_TOTAL,
		MANAGER_SEASON,
		MANAGER_TOTAL,
		TODAY,
		MAX
	}
}
