// Stand-in for the NGUI UI toolkit: UICamera. Written from the project's callers; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

// Sits on the camera that draws the UI.
public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> s_list = new List<UICamera>();

	// The camera of the first enabled UICamera.
	public static Camera mainCamera => s_list.Count > 0 ? s_list[0].GetComponent<Camera>() : null;

	void OnEnable() { s_list.Add(this); }
	void OnDisable() { s_list.Remove(this); }
}
