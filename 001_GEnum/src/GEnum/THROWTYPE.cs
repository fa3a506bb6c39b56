/*
 * Four throw styles numbered 0 to 3, so MAX is 4.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum THROWTYPE
	{
		OVER,
		SIDE,
		TREE,
		UNDER,
		MAX
	}
}
