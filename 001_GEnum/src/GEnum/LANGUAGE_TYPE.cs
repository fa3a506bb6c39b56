/*
 * Two languages: KOREA 0, the default, and JAPAN 1.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum LANGUAGE_TYPE
	{
		KOREA,
		JAPAN
	}
}
