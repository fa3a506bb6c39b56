/*
 * Serializable playback direction: Reverse is -1, Toggle 0, Forward 1.
 */
using System;

namespace AnimationOrTween
{
	[Serializable]
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}
}
