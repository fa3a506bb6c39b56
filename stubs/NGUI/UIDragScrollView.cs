// Stand-in for the NGUI UI toolkit: UIDragScrollView. Written from the project's callers; not NGUI's code.
using UnityEngine;

// Drags on this object scroll scrollView.
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
