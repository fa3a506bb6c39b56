/*
 * Fourteen serializable trigger kinds numbered 0 to 13; each True/False pair follows its base
 * kind.
 */
using System;

namespace AnimationOrTween
{
	[Serializable]
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
