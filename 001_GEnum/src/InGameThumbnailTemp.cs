/*
 * Fills one lineup thumbnail with a 1-based number, one of three portrait sprites chosen by index
 * mod 3, and a tag. The tag marks the current batter, drawn at 1.4 scale, or else shows AI or
 * player according to bAuto.
 */
using UnityEngine;

public class InGameThumbnailTemp : MonoBehaviour {
	public UILabel	m_lineupNumber;
	public UISprite	m_typeSprite;
    public UISprite m_mainTexture;

	void Start () {
	}
	
	void Update () {

	}

	public void Setting(int lineUp, int currentLineUp, bool bAuto)
	{
		m_lineupNumber.text = lineUp + 1 + "";
        m_mainTexture.spriteName = "thumbnail" + ((lineUp % 3) + 1);
		if (lineUp == currentLineUp)
		{	
			m_typeSprite.spriteName = "ingame_tag_now";
			transform.localScale = new Vector3(1.4f, 1.4f, 1f);
		}
		else 
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			if (bAuto)
			{
				m_typeSprite.spriteName = "ingame_tag_ai";
			}else{
				m_typeSprite.spriteName = "ingame_tag_Play";
			}
		}
	}	
}
