using UnityEngine;

/// <summary>
/// Speed mode ranking panel, laid out as MenuRankUI.
/// </summary>
public class MenuTimeRankUI : MonoBehaviour
{
	public void SetTimeRank()
	{
		MenuRankUI.ShowRank(transform, ClientData.TimeRankJum);
	}
}
