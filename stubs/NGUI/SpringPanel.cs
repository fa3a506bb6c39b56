// Stand-in for the NGUI UI toolkit: SpringPanel. Written from the project's callers; not NGUI's code.
using UnityEngine;

// Moves its panel to target on its next update, then turns itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;

	void Update()
	{
		transform.localPosition = target;
		enabled = false;
	}
}
