using UnityEngine;

/// <summary>
/// Record panel: the "record" column shows the best score of each mode.
/// </summary>
public class MenuRecordUI : MonoBehaviour
{
	public void SetRecordInfo()
	{
		Transform record = transform.Find("record");
		record.Find("normal").GetComponent<UILabel>().text = ClientData.RankJum[0].ToString();
		record.Find("speed").GetComponent<UILabel>().text = ClientData.TimeRankJum[0].ToString();
		record.Find("target").GetComponent<UILabel>().text = ClientData.TargetRankJum[0].ToString();
	}
}
