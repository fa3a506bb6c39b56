// Stand-in for the NGUI UI toolkit: TweenScale. Written from the project's callers; not NGUI's code.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Apply(bool end) { transform.localScale = end ? to : from; }
}
