using UnityEngine;

/// <summary>
/// In-game score panel: labels "score", "best", "combo" and "distance" under this object.
/// </summary>
public class InGameStateInfoUI : MonoBehaviour
{
	public void SetGameInfo()
	{
		GameManager gm = GameManager.GetInstance();
		transform.Find("score").GetComponent<UILabel>().text = gm.m_jum.ToString();
		transform.Find("best").GetComponent<UILabel>().text = gm.m_hiJum.ToString();
		transform.Find("combo").GetComponent<UILabel>().text = gm.m_combo.ToString();
		transform.Find("distance").GetComponent<UILabel>().text = gm.m_distance.ToString();
	}
}
