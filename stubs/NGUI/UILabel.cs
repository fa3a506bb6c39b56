// Stand-in for the NGUI UI toolkit: UILabel. Written from the project's callers; not NGUI's code.
using System;
using UnityEngine;

public class UILabel : UIWidget
{
	// Raised when a label's text actually changes (the host prints it).
	public static event Action<UILabel> textChanged;

	string m_text = "";

	public string text
	{
		get { return m_text; }
		set
		{
			if (m_text == value)
				return;
			m_text = value;
			textChanged?.Invoke(this);
		}
	}

	public Color effectColor { get; set; } = new Color(0f, 0f, 0f);
}
