/*
 * Holds the game-flow controller that other code reaches through GetInstance, which is set in
 * Awake. StoryGameInit prepares the ballpark, the rule object, the teams and the defence manager,
 * then enters TeamPreview. GameStart configures control and UI, places targets in Challenge mode
 * and moves to HitterView. SetState handles every view change, adjusting TootaManager and the
 * shadow distance, and each call ends with DefenceManager.ViewSetting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayManager : MonoBehaviour
{
	public enum State
	{
		TeamPreview,
		PitcherView,
		DefenseView,
		HitterView,
		GameResult,
		GameQuit,
		/// <summary>
		/// None has the same underlying value as GameQuit, so the two cannot be told apart at run
		/// time and SetState treats None as GameQuit.
		/// </summary>
		None = GameQuit
	}

	public DefenceManager m_defenceMgr;

	public TootaManager m_tootaMgr;

	private static PlayManager m_instance;

	public PlayManager.State m_state = PlayManager.State.GameQuit;

	public string m_stadiumName;

	/// <summary>
	/// Starts at -1 so that the first nonnegative index counts as a change.
	/// </summary>
	private int m_nowHitterNum = -1;

	public int m_iGameMode;

	public BaseRuleManager m_nowRule;

	/// <summary>
	/// Passes through to m_nowRule, so it throws NullReferenceException while m_nowRule is null, as
	/// it is before StoryGameInit creates it.
	/// </summary>
	public GEnum.eGAMEMODE nowGameMode
	{
		get => m_nowRule.gameMode;
		set { m_nowRule.gameMode = value; }
	}

	private void Awake()
	{
        m_instance = this;
		Common.Init();
	}

	public static PlayManager GetInstance()
	{
		return m_instance;
	}

	private void Start()
	{
	}

	private void LoadStadium()
	{
		if (m_defenceMgr.m_ballPark == null)
		{
			m_defenceMgr.m_ballPark = new BallPark();
		}
		m_defenceMgr.m_ballPark.SetBallPark(GEnum.STADIUM.CHAMPIONS);
	}

	/// <summary>
	/// Coroutine that yields one frame at a time until the additive scene load finishes; the
	/// ballpark is then set to CHAMPIONS whatever scene name is given.
	/// </summary>
	public IEnumerator LoadStadiumResource(string _name)
	{
		UnityEngine.AsyncOperation loadOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_name, UnityEngine.SceneManagement.LoadSceneMode.Additive);
		while (!loadOperation.isDone)
		{
			yield return null;
		}
		if (m_defenceMgr.m_ballPark == null)
		{
			m_defenceMgr.m_ballPark = new BallPark();
		}
		m_defenceMgr.m_ballPark.SetBallPark(GEnum.STADIUM.CHAMPIONS);
	}

	public void StoryGameInit()
	{
		LoadStadium();
		m_nowRule = BaseRuleManager.CreateRuleObject<BaseBallBasic>();
		// InitToota runs on the serialized reference; the field is then replaced by the
		// TootaManager singleton, which SetState uses.
		m_tootaMgr.InitToota();
		GameManager.GetInstance().SetPlayTeam(new TeamData(), new TeamData());
		m_defenceMgr.gameObject.SetActive(true);
		m_tootaMgr = TootaManager.GetInstance();
		SetState(State.TeamPreview);
	}

	/// <summary>
	/// Places nine copies of the prefab: six at height 7 in mirrored pairs (x and yaw negated, e.g.
	/// -60/125 and 60/-125), and three at height 4, which are the only ones given a score of 1.
	/// </summary>
	private void MakeGameTarget()
	{
		var prefab = Resources.Load("Data/UI/Prefabs/Etc/GameTarget") as GameObject;
		var gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(-60f, 7f, 95f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, 125f, 0f);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(-45f, 7f, 110f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, 150f, 0f);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(-25f, 7f, 120f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, 160f, 0f);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(25f, 7f, 120f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, -160f, 0f);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(45f, 7f, 110f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, -150f, 0f);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(60f, 7f, 95f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, -125f, 0f);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(0f, 4f, 80f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
		gotarget.GetComponent<CheckTarget>().SetScore(1);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(-30f, 4f, 60f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, 140f, 0f);
		gotarget.GetComponent<CheckTarget>().SetScore(1);

		gotarget = Instantiate(prefab);
		gotarget.transform.localPosition = new Vector3(30f, 4f, 60f);
		gotarget.transform.localRotation = Quaternion.Euler(90f, -140f, 0f);
		gotarget.GetComponent<CheckTarget>().SetScore(1);

	}

	public void GameStart()
	{
		var controlPlayer = new bool[9] { true, true, true, true, true, true, true, true, true };

		// 유저는 AWAY
		GameManager.GetInstance().m_myHomeAway = GEnum.HOMEAWAY.AWAY;

		m_tootaMgr.m_tootaUIMgr.playerSelectUI.gameObject.SetActive(false);
		GameManager.GetInstance().SetControlPlayer(controlPlayer);
		m_tootaMgr.m_pitchingControlType = GEnum.PITCHING_CONTROLTYPE.TYPE_NEW;

		ClientData.UseItem();

		m_tootaMgr.m_tootaUIMgr.m_btn_HitterMode.SetActive(false);
		m_tootaMgr.m_tootaUIMgr.m_btn_PitcherMode.SetActive(false);
		m_tootaMgr.m_tootaUIMgr.m_menuTitle.SetActive(false);

		if (GetInstance().m_iGameMode == (int)GEnum.GameMode.Challenge)
		{
			MakeGameTarget();
		}

		// Disabling these tweens stops them from moving or turning the main camera further.
		m_tootaMgr.m_mainCamTrans.GetComponent<TweenPosition>().enabled = false;
		m_tootaMgr.m_mainCamTrans.GetComponent<TweenRotation>().enabled = false;



		m_tootaMgr.m_playMgr.SetState(State.HitterView);
	}


	/// <summary>
	/// The state is recorded before the switch, so code called from each case already sees the new
	/// state. GameQuit leaves the shadow distance unchanged.
	/// </summary>
	public void SetState(State st)
	{
		m_state = st;
		switch (st)
		{
			case State.DefenseView:
				m_tootaMgr.Hide_TootaView();
				QualitySettings.shadowDistance = 150f;
				break;

			case State.PitcherView:
			case State.HitterView:
				SetCheckAISetting();
				// A 0-0 count starts from TS_WAITING; in mid-count, the pitcher and hitter
				// animations are reset and play resumes at TS_PITCHER_WAIT.
				if (GameManager.GetInstance().m_strikeCount == 0 && GameManager.GetInstance().m_ballCount == 0)
				{
					m_tootaMgr.SetTootaState(GEnum.TOOTA_STATE.TS_WAITING);
				}
				else
				{
					m_tootaMgr.m_pitcherControl.Init_Ani();
					m_tootaMgr.m_hitterControl.Init_Ani();
					m_tootaMgr.SetTootaState(GEnum.TOOTA_STATE.TS_PITCHER_WAIT);
				}
				QualitySettings.shadowDistance = 100f;
				break;

			case State.GameResult:
				m_tootaMgr.Hide_TootaView();
				m_tootaMgr.m_bCallAddBatterIndex = false;
				m_tootaMgr.m_tootaUIMgr.ViewAutoTootaUI();
				QualitySettings.shadowDistance = 150f;
				break;

			case State.TeamPreview:
				m_tootaMgr.ViewMenuNoneState();
				m_tootaMgr.m_bCallAddBatterIndex = false;
				QualitySettings.shadowDistance = 150f;
				break;

			case State.GameQuit:
				m_tootaMgr.Hide_TootaView();
				m_tootaMgr.m_bCallAddBatterIndex = false;
				m_tootaMgr.m_tootaUIMgr.ViewAutoTootaUI();
				break;
		}

		m_defenceMgr.ViewSetting();
	}

	public void SetCheckAISetting()
	{
		// The speed scale is 1 either way; only the argument to Common.SetFramePerSecond differs
		// (0.035 with AI play, 0.022 without).
		m_tootaMgr.m_aIPlay = !GameManager.GetInstance().IsControllPlayer();
		if (m_tootaMgr.m_aIPlay)
		{
			TimeScaleManager.SetGameSpeedScale(1f);
			Common.SetFramePerSecond(0.035f);
		}
		else
		{
			TimeScaleManager.SetGameSpeedScale(1f);
			Common.SetFramePerSecond(0.022f);
		}
	}

	public bool IsLoadHitter()
	{
		// Weighting the side by 9 keeps the indices apart: hitter 3 gives 3 on side 0 and 12 on
		// side 1.
		var index = GameManager.GetInstance().GetNowHitterIndex() + (int)(GameManager.GetInstance().GetHomeAwayAttack()) * 9; //홈어웨이 전환
		// Returns false once for each new index, recording it, and then true on repeat calls for
		// the same hitter.
		if (m_nowHitterNum != index)
		{
			m_nowHitterNum = index;
			return false;
		}
		return true;
	}

	private void FixedUpdate()
	{
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
	}

	public void PickOff(int base_)
	{
	}
	/// <summary>
	/// The defence manager resolves the walk before the view switches; HitByPitched follows the
	/// same order.
	/// </summary>
	public void BaseOnBalls()
	{
		m_defenceMgr.BaseOnBalls();
		SetState(State.DefenseView);
	}
	public void HitByPitched()
	{
		m_defenceMgr.HitByPitched();
		SetState(State.DefenseView);
	}
	public void StrikeOutNotOut()
	{
	}

	public void GamePause()
	{
	}

	public void GameResume()
	{
	}

	public void SetJudgMent(GEnum.JUDGMENTTYPE _type)
	{
		// Every judgment type reaches ShowJudgment unchanged, whichever case matches.
		switch (_type)
		{
			case GEnum.JUDGMENTTYPE.TYPE_BALL:
				TootaManager.GetInstance().m_tootaUIMgr.ShowJudgment(_type);
				break;

			case GEnum.JUDGMENTTYPE.TYPE_OUT:
				TootaManager.GetInstance().m_tootaUIMgr.ShowJudgment(_type);
				break;

			default:
				TootaManager.GetInstance().m_tootaUIMgr.ShowJudgment(_type);
				break;
		}
	}
}
