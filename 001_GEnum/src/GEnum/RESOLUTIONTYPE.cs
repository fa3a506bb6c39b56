/*
 * PORTRAIT 0, LANDSCAPE 1, and RESOLUTIONTYPE_MAX 2 as the count.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum RESOLUTIONTYPE
	{
		RESOLUTIONTYPE_PORTRAIT,
		RESOLUTIONTYPE_LANDSCAPE,
		RESOLUTIONTYPE_MAX
	}
}
