// Stand-in for the NGUI UI toolkit: TweenRotation. Written from the project's callers; not NGUI's code.
using UnityEngine;

// from and to are Euler angles.
public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Apply(bool end) { transform.localRotation = Quaternion.Euler(end ? to : from); }
}
