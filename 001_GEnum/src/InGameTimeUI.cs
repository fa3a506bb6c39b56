using UnityEngine;

/// <summary>
/// Speed mode clock: the label "time" under this object shows the whole seconds left.
/// </summary>
public class InGameTimeUI : MonoBehaviour
{
	UILabel m_time;

	void Awake()
	{
		m_time = transform.Find("time").GetComponent<UILabel>();
	}

	void Update()
	{
		float left = GameManager.TIME_MAX - GameManager.GetInstance().m_time;
		m_time.text = ((int)System.MathF.Ceiling(left > 0f ? left : 0f)).ToString();
	}
}
