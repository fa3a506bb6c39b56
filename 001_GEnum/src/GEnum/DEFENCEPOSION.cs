/*
 * Position codes 0 to 10 with NONE last; B3 is 3 and comes before B2 at 4.
 */
using System;

namespace GEnum
{
	[Serializable]
	public enum DEFENCEPOSION
	{
		P,
		C,
		B1,
		B3,
		B2,
		SS,
		LF,
		CF,
		RF,
		DH,
		NONE
	}
}
