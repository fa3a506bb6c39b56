/*
 * Three modes numbered 0 to 2, so MAX is 3.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum eGAMEMODE
	{
		BASEBALL_BASIC,
		HRBATTLE,
		REALTIME_MATCHING,
		MAX
	}
}
