// Stand-in for the NGUI UI toolkit: UIPanel. Written from the project's callers; not NGUI's code.
using UnityEngine;

public class UIPanel : UIRect
{
	float m_alpha = 1f;

	public override float alpha { get { return m_alpha; } set { m_alpha = Mathf.Clamp01(value); } }

	public Vector2 clipOffset { get; set; }

	// The clipping rectangle: centre and size.
	Vector2 m_clipCenter, m_clipSize;

	public void SetRect(float x, float y, float width, float height)
	{
		m_clipCenter = new Vector2(x, y);
		m_clipSize = new Vector2(width, height);
	}
}
