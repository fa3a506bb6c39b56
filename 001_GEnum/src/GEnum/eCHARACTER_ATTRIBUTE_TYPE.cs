/*
 * Five attribute types numbered 0 to 4, so TYPE_MAX is 5.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum eCHARACTER_ATTRIBUTE_TYPE
	{
		TYPE_SUN,
		TYPE_WIND,
		TYPE_RAIN,
		TYPE_LIGHT,
		TYPE_RAINBOW,
		TYPE_MAX
	}
}
