// Stand-in for the NGUI UI toolkit: UITweener. Written from the project's callers; not NGUI's code.
using UnityEngine;

// A tween here jumps: playing forward sets its end value at once, ResetToBeginning its start value.
public abstract class UITweener : MonoBehaviour
{
	public void Play(bool forward) { Apply(forward); }
	public void PlayForward() { Play(true); }
	public void ResetToBeginning() { Apply(false); }

	// Sets the target to the end value (true) or the start value (false).
	protected abstract void Apply(bool end);
}
