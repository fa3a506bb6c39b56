/*
 * Shows the defending side's logo and the next three batting-order numbers with a scale tween,
 * refilled on each enable.
 */
using UnityEngine;

public class NextPlayerUI : MonoBehaviour {

	public UISprite			m_Logo;
	public UILabel			m_TeamName;
	public Transform		m_Hitters;
	public TweenScale		m_tween;
	public GameObject[]		m_arrHitters;
	public UILabel[]		m_hitterNum;

	void Start () {
		
	}

	void OnEnable () {
		if (m_arrHitters == null)
		{
			// The scale follows the screen aspect ratio, capped at 0.7 against a 0.5625 base. A
			// 1080x1920 screen gives 1.0, while 1440x1920 or any landscape screen gives about
			// 1.24.
			float rate = (float)Screen.width / Screen.height;
			if (rate > 0.7f) rate = 0.7f;
			float resize = rate / 0.5625f;

			transform.localScale = new Vector3(resize, resize, 1);

			m_arrHitters = new GameObject[3];			
			for (int i = 0; i < 3; ++i)
			{
				m_arrHitters[i] = m_Hitters.GetChild(i).gameObject;
				m_arrHitters[i].transform.localPosition = new Vector3(-17 + i * 115, -18, 0);
			}
			m_Hitters.localScale = new Vector3(0.8f, 0.8f, 1);
		}
		Setting();
	}
	private void Setting()
	{
		// Which logo and team label appear depends on whether the local player's side is the one
		// defending.
		if (GameManager.GetInstance().m_myHomeAway == GameManager.GetInstance().GetHomeAwayDefence())
		{
			m_Logo.spriteName = "emb_magi_01_128";
			m_TeamName.text = "うちのチーム";
		}
		else
		{
			m_Logo.spriteName = "emb_tounan_01_128";
			m_TeamName.text = "お前のチーム";
		}
		m_Logo.MakePixelPerfect();

		int hitterNum = GameManager.GetInstance().m_currentBatterIndex[(int)GameManager.GetInstance().GetHomeAwayDefence()];
		for (int i = 0; i < 3; ++i)
		{
			int batterIndex = hitterNum + i;
			// Wraps past the ninth batter, so a starting index of 7 shows 8, 9, 1.
			if (batterIndex > 8)
			{
				batterIndex -= 9;
			}
			m_hitterNum[i].text = batterIndex + 1 + "";
		}
		
		m_tween.ResetToBeginning();
		m_tween.PlayForward ();
	}
	
	void Update () {
	}
}
