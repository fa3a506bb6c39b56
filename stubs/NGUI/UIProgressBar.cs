// Stand-in for the NGUI UI toolkit: UIProgressBar. Written from the project's callers; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	// Run when value changes.
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float m_value = 1f;

	// 0..1
	public float value
	{
		get { return m_value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_value)
				return;
			m_value = v;
			EventDelegate.Execute(onChange);
		}
	}
}
