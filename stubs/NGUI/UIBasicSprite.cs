// Stand-in for the NGUI UI toolkit: UIBasicSprite. Written from the project's callers; not NGUI's code.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	float m_fillAmount = 1f;

	// Part of the sprite shown, 0..1.
	public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
}
