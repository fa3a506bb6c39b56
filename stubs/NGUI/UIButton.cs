// Stand-in for the NGUI UI toolkit: UIButton. Written from the project's callers; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

// A click runs onClick (EventDelegate.Execute(onClick)).
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}
