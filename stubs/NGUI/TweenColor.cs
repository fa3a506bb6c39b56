// Stand-in for the NGUI UI toolkit: TweenColor. Written from the project's callers; not NGUI's code.
using UnityEngine;

// Colours the widget on the same object.
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Apply(bool end)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = end ? to : from;
	}
}
