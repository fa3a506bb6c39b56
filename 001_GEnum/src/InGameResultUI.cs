using UnityEngine;

/// <summary>
/// Game over panel: labels "score", "best", "homerun", "distance" (the longest hit) and "gold"
/// under this object.
/// </summary>
public class InGameResultUI : MonoBehaviour
{
	public void SetResult()
	{
		GameManager gm = GameManager.GetInstance();
		transform.Find("score").GetComponent<UILabel>().text = gm.m_jum.ToString();
		transform.Find("best").GetComponent<UILabel>().text = gm.m_hiJum.ToString();
		transform.Find("homerun").GetComponent<UILabel>().text = gm.m_homerunCount.ToString();
		transform.Find("distance").GetComponent<UILabel>().text = gm.m_hiDistance.ToString();
		transform.Find("gold").GetComponent<UILabel>().text = gm.m_gold.ToString();
	}

	// The panel's close button: back to the main menu.
	public void OnClickClose()
	{
		BaseSingleton<UIManager>.GetInstance().Open("MenuUI", true);
	}
}
