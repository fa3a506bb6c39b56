using UnityEngine;

/// <summary>
/// Pitching panel: the child "power" is shown while the next pitch can be a power pitch.
/// </summary>
public class InGamePitchingUI : MonoBehaviour
{
	public void SetNextPitchType(bool power)
	{
		transform.Find("power").gameObject.SetActive(power);
	}
}
