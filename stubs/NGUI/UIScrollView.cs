// Stand-in for the NGUI UI toolkit: UIScrollView. Written from the project's callers; not NGUI's code.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	// Called when the user lets go after dragging the view.
	public OnDragNotification onDragFinished;

	// True while the user drags the view (the host has no drag input, so it stays false unless set).
	public bool isDragging { get; set; }
}
