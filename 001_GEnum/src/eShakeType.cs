/*
 * Serializable byte-backed shake modes: Random 0, UpDown 1, LeftRight 2.
 */
using System;

[Serializable]
public enum eShakeType : byte
{
	Random,
	UpDown,
	LeftRight
}
