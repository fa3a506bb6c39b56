// Stand-in for the NGUI UI toolkit: UIRect. Written from the project's callers; not NGUI's code.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// 0..1
	public abstract float alpha { get; set; }
}
