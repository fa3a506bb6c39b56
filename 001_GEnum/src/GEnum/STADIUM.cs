/*
 * Eleven named stadiums 0 to 10, with RANDOM last at 11.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum STADIUM
	{
		JAMSIL,
		MUNHAK,
		MOKDONG,
		SAJIK,
		CHAMPIONS,
		SIMIN,
		HANBAT,
		MASAN,
		JEJU,
		POHANG,
		SUWON,
		RANDOM
	}
}
