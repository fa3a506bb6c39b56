/*
 * Four equipment parts numbered 0 to 3, so EQUIP_MAX is 4.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum EQUIP_PARTS
	{
		GLOVE,
		SHOES,
		CATCHER_MASK,
		CATCHER_CHEST,
		EQUIP_MAX
	}
}
