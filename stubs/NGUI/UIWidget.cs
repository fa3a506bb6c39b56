// Stand-in for the NGUI UI toolkit: UIWidget. Written from the project's callers; not NGUI's code.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = Mathf.Clamp01(value); color = c; }
	}

	public void SetDimensions(int w, int h) { width = w; height = h; }

	// Snaps the widget onto whole pixels (there is no art to take a native size from).
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), p.z);
	}
}
