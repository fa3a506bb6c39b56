/*
 * Serializable enable choice numbered from 0, so DoNothing is the default.
 */
using System;

namespace AnimationOrTween
{
	[Serializable]
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}
}
