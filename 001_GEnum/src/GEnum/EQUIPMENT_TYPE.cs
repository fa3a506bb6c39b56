/*
 * Byte-backed equipment kinds: NONE 0, five kinds 1 to 5, MAX 6.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum EQUIPMENT_TYPE : byte
	{
		NONE,
		BAT,
		GLOVE,
		UNIFORM,
		SHOES,
		ACCESSORY,
		MAX
	}
}
