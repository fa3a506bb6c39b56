using UnityEngine;

/// <summary>
/// Target mode ranking panel, laid out as MenuRankUI.
/// </summary>
public class MenuTargetRankUI : MonoBehaviour
{
	public void SetTargetRank()
	{
		MenuRankUI.ShowRank(transform, ClientData.TargetRankJum);
	}
}
