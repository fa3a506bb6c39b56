// Stand-in for the NGUI UI toolkit: TweenPosition. Written from the project's callers; not NGUI's code.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Apply(bool end) { transform.localPosition = end ? to : from; }
}
