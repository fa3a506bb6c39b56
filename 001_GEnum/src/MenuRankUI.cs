using UnityEngine;

/// <summary>
/// Normal mode ranking panel: labels "rank1" to "rank5" under this object show the best scores.
/// </summary>
public class MenuRankUI : MonoBehaviour
{
	public void SetRank()
	{
		ShowRank(transform, ClientData.RankJum);
	}

	public static void ShowRank(Transform panel, int[] rank)
	{
		for (int i = 0; i < rank.Length; i++)
		{
			panel.Find("rank" + (i + 1)).GetComponent<UILabel>().text = rank[i].ToString();
		}
	}
}
