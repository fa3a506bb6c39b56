/*
 * Three serializable control modes, CONTROL 0, SIMUL 1, DIRECTOR 2.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum CONTROLTYPE
	{
		CONTROL,
		SIMUL,
		DIRECTOR
	}
}
