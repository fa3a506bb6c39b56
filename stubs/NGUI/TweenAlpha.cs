// Stand-in for the NGUI UI toolkit: TweenAlpha. Written from the project's callers; not NGUI's code.
using UnityEngine;

// Fades the widget or panel on the same object.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Apply(bool end)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
			rect.alpha = end ? to : from;
	}
}
