// Stand-in for the NGUI UI toolkit: UISprite. Written from the project's callers; not NGUI's code.
using System;

public class UISprite : UIBasicSprite
{
	// Raised when a sprite's name actually changes (the host prints it).
	public static event Action<UISprite> spriteChanged;

	string m_spriteName;

	public string spriteName
	{
		get { return m_spriteName; }
		set
		{
			if (m_spriteName == value)
				return;
			m_spriteName = value;
			spriteChanged?.Invoke(this);
		}
	}
}
