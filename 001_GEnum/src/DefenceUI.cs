/*
 * Shows and hides the in-game HUD panels as play moves between views. ViewSetting reads
 * PlayManager's current state and hides the panels that do not belong to that view. For the
 * defence view it leaves the decision to CoroutineView, which runs one frame later.
 * AttackRotationUI clears the field panels when the fielder changes scene. At game end it then
 * hides the skill gauge; otherwise it shows the next-hitter panel and the scoreboard.
 * ViewTrainJumUI shows a distance readout and restarts its animations.
 */
using UnityEngine;
using System.Collections;

public class DefenceUI : MonoBehaviour {

	public GameObject FPS;
	public GameObject RunnerScreen;
	public GameObject RunnerMinimapUI;
	public GameObject InGameLineupUI;
	public GameObject InGameScoreUI;
	public GameObject ScoreboardUI;
	public GameObject NextHitterUI;
	public GameObject InGameResultUI;
	public InGamePlayerIntroduceUI inGamePlayerIntroduceUI;
	public InGameCatchTimmingUI inGameCatchTimmingUI;
	public GameObject InGameLabel;
	public GameObject InGameDisUI;

	void Start () {
	
	}
	
	void Update () {
	}

	public void ViewSetting()
	{
		// Every branch here only hides panels, and the default branch also sets the ScoreUI's
		// m_init to false.
		switch(PlayManager.GetInstance().m_state)
		{
			case PlayManager.State.DefenseView:
				StartCoroutine(CoroutineView());
				break;
			case PlayManager.State.HitterView:
				RunnerScreen.SetActive(false);
				NextHitterUI.SetActive(false);
				ScoreboardUI.SetActive(false);
				break;
			case PlayManager.State.PitcherView:
				RunnerScreen.SetActive(false);
				NextHitterUI.SetActive(false);
				ScoreboardUI.SetActive(false);
				break;
			case PlayManager.State.GameResult:
				InGameResultUI.SetActive(false);
				RunnerScreen.SetActive(false);
				RunnerMinimapUI.SetActive(false);
				InGameLineupUI.SetActive(false);
				NextHitterUI.SetActive(false);
				ScoreboardUI.SetActive(false);
				break;
			default:
				InGameScoreUI.GetComponent<ScoreUI>().m_init = false;
				RunnerScreen.SetActive(false);
				RunnerMinimapUI.SetActive(false);
				InGameLineupUI.SetActive(false);
				NextHitterUI.SetActive(false);
				ScoreboardUI.SetActive(false);
				break;
		}
	}

	IEnumerator CoroutineView()
	{
		// Waits one frame, so the fielder state is read after the call rather than at it. The
		// runner screen and lineup stay up only while the fielder is in a scene change toward
		// attack rotation or game result.
		yield return 0;
		if(DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.SceneChange && (DefenceManager.GetInstance().m_fielder.m_sceneChangeType == Fielder.SceneChangeType.AttackRotation || DefenceManager.GetInstance().m_fielder.m_sceneChangeType == Fielder.SceneChangeType.GameResult))
		{

		}else{
			RunnerScreen.SetActive(false);
			InGameLineupUI.SetActive(false);
		}
	}

	public void AttackRotationUI()
	{
		InGameLineupUI.SetActive(false);
		RunnerScreen.SetActive(false);
		RunnerMinimapUI.SetActive(false);
		InGameLabel.SetActive(false);
		if(DefenceManager.GetInstance().m_fielder.m_sceneChangeType == Fielder.SceneChangeType.GameResult)
		{

            TootaManager.GetInstance().m_tootaUIMgr.m_skillGaugeObj.SetActive(false);
		}else{
			NextHitterUI.SetActive(true);
			ScoreboardUI.SetActive(true);
		}
	}

	public void ViewTrainJumUI(bool onoff, float distance)
	{
		// Requires a child named ViewScore that carries both a TweenPosition and a TweenAlpha.
		// Both tweens are reset and replayed forward on every call, whatever onoff is.
		InGameDisUI.SetActive(onoff);
        InGameDisUI.GetComponent<TrainJumUI>().SetDistance(distance);
        InGameDisUI.transform.Find("ViewScore").GetComponent<TweenPosition>().ResetToBeginning();
		InGameDisUI.transform.Find("ViewScore").GetComponent<TweenPosition>().Play(true);
		InGameDisUI.transform.Find("ViewScore").GetComponent<TweenAlpha>().ResetToBeginning();
		InGameDisUI.transform.Find("ViewScore").GetComponent<TweenAlpha>().Play(true);
	}
}
