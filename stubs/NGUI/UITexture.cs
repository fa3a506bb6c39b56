// Stand-in for the NGUI UI toolkit: UITexture. Written from the project's callers; not NGUI's code.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}
