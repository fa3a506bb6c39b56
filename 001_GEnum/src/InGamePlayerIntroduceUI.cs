using UnityEngine;

/// <summary>
/// The batter introduction panel of DefenceUI; it has no behaviour of its own.
/// </summary>
public class InGamePlayerIntroduceUI : MonoBehaviour
{
}
