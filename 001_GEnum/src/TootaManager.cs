using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The batting scene's controller: holds its parts, runs the pitch, the contact check and the
/// result of each at-bat, the batting camera and the Speed mode clock. The states themselves are
/// BaseBallBasic's (PlayManager.m_nowRule).
/// </summary>
public class TootaManager : MonoBehaviour
{
	public enum EFFECT_HITTYPE
	{
		EFFECT_HITTYPE_NORMAL,
		EFFECT_HITTYPE_POWER,
		EFFECT_HITTYPE_MAX
	}

	static TootaManager m_instance = null;

	static readonly string[]	m_hitEffectName		= { "InGame/Effect_Character/fxp_hit_normal_01", "InGame/Effect_Character/fxp_hit_power_01" };
	// Pitch end points lie within this offset of the strike zone centre; the zone itself is ±0.5.
	const float					PITCH_RANGE			= 0.75f;
	const float					STRIKEZONE_HALF		= 0.5f;
	// Seconds before the ball arrives at which the AI swings: 4.5 fixed steps land on GOOD, 15 on MISS.
	const float					AI_HIT_LEAD			= 0.09f;
	const float					AI_MISS_LEAD		= 0.3f;
	// The cut-in of HitterControl.MataHRCoroutine runs 4.3 s.
	const float					MATA_CUTIN_TIME		= 4.5f;
	const float					SHAKE_TIME			= 0.3f;
	const float					SHAKE_AMOUNT		= 0.05f;
	static readonly Vector3		m_pitcherViewPos	= new Vector3(0f, 0.7f, 10f);
	static readonly Vector3		m_pitcherViewLook	= new Vector3(0f, 1f, 0f);

	public TootaUIManager		m_tootaUIMgr;
	public HitterControl		m_hitterControl;
	public PitcherControl		m_pitcherControl;
	public TootaBallControl		m_tootaBallControl;
	public PlayManager			m_playMgr;
	public DefenceManager		m_defenceMgr;

	public Transform			m_tootaBallTrans;
	public Transform			m_pitcherTrans;
	public Transform			m_hitterTrans;
	public Transform			m_mainCamTrans;
	public GameObject			m_uiCamera;

	public GameObject			m_strikeZoneObject;
	public GameObject			m_hitCourseObject;
	public Transform			m_pitCourseObject;

	[HideInInspector] public bool		m_aIPlay;
	[HideInInspector] public bool		m_bCallAddBatterIndex;
	[HideInInspector] public bool		m_bHitTypePower;
	[HideInInspector] public bool		m_bPitTypePower;
	[HideInInspector] public bool		m_bTempDefenceViewFlag;
	[HideInInspector] public bool		m_showTootaView;
	[HideInInspector] public bool		maguTest;
	[HideInInspector] public float		m_nextStateCallTime;
	[HideInInspector] public GEnum.PITCHING_CONTROLTYPE	m_pitchingControlType;
	public GEnum.RESOLUTIONTYPE			m_resolution_Type;

	// Batting camera: position and the point it looks at.
	public Vector3				m_fixedCameraPosHitter	= new Vector3(0f, 1.45f, -5.6f);
	public Vector3				m_fixedCameraRotHitter	= new Vector3(0f, 0.4f, 18f);

	[HideInInspector] public bool		m_hitCourseDragStartFlag;
	[HideInInspector] public Vector3	m_hitCourseBasePos;
	[HideInInspector] public Vector3	m_hitCourseStartPosition;
	[HideInInspector] public Vector3	m_hitCourseCurrentPosition;
	[HideInInspector] public bool		m_pitCourseDragStartFlag;
	[HideInInspector] public Vector3	m_pitCourseStartPosition;
	[HideInInspector] public Vector3	m_pitCourseCurrentPosition;

	[HideInInspector] public Vector3	m_posMoveCameraWorking_backup;
	[HideInInspector] public Vector3	m_rotMoveCameraWorking_backup;

	GEnum.CAMERA_ANGLETYPE		m_cameraAngleType		= GEnum.CAMERA_ANGLETYPE.CAMERA_ANGLETYPE_HITTER1;
	Vector3						m_camLookTarget;
	bool						m_bMoveCameraWorking;
	float						m_moveCameraTime;
	float						m_moveCameraPassedTime;
	Vector3						m_moveCameraSrcPos, m_moveCameraDesPos, m_moveCameraSrcLook, m_moveCameraDesLook;
	string						m_moveCameraCallback;
	float						m_shakeTime;
	Vector3						m_shakeBasePos;

	GEnum.eAI_HITTYPE			m_aiHitType;
	bool						m_bStrike;
	GameObject					m_hitEffect;

	public GEnum.TOOTA_STATE nowState
	{
		get { return m_playMgr.m_nowRule.nowState; }
	}

	void Awake()
	{
		m_instance = this;
	}

	public static TootaManager GetInstance()
	{
		return m_instance;
	}

	void Update()
	{
		if (m_playMgr.m_state != PlayManager.State.HitterView && m_playMgr.m_state != PlayManager.State.DefenseView)
		{
			return;
		}
		GameManager gm = GameManager.GetInstance();
		if (m_playMgr.m_iGameMode == (int)GEnum.GameMode.Redo && !gm.m_timepause && gm.m_time < GameManager.TIME_MAX)
		{
			gm.m_time += Time.deltaTime;
		}
		// BaseBallBasic hides the power swing button on every wait; a full gauge shows it again.
		if (nowState == GEnum.TOOTA_STATE.TS_PITCHER_WAIT && IsAttack() && !m_aIPlay && !m_bHitTypePower && m_tootaUIMgr.m_skillGauegeUI.MataAbleChecker())
		{
			m_tootaUIMgr.ActiveGaugeForMata();
		}
	}

	void LateUpdate()
	{
		if (m_shakeTime <= 0f)
		{
			return;
		}
		m_shakeTime -= Time.deltaTime;
		m_mainCamTrans.position = (m_shakeTime > 0f) ? m_shakeBasePos + Random.insideUnitSphere * SHAKE_AMOUNT : m_shakeBasePos;
	}

	public void InitToota()
	{
		m_tootaUIMgr = BaseSingleton<UIManager>.GetInstance().currentUI as TootaUIManager;
		m_tootaUIMgr.m_tootaMgr = this;
		m_hitterControl.SetData();
		m_pitcherControl.SetData();
		m_tootaBallControl.InitStrikeZonePos();
	}

	public void SetTootaState(GEnum.TOOTA_STATE _state)
	{
		m_playMgr.m_nowRule.SetState(_state);
	}

	public bool IsAttack()
	{
		return GameManager.GetInstance().GetHomeAwayAttack() == GameManager.GetInstance().m_myHomeAway;
	}

	/// <summary>
	/// Gives the batting camera back; the ball, cursor and strike zone are shown by the states
	/// that use them.
	/// </summary>
	public void Show_TootaView()
	{
		m_showTootaView = true;
		Set_TootaMainCameraAngle(m_cameraAngleType, false);
	}

	public void Hide_TootaView()
	{
		m_showTootaView = false;
		m_tootaBallTrans.gameObject.SetActive(false);
		m_hitCourseObject.SetActive(false);
		m_strikeZoneObject.SetActive(false);
		m_tootaUIMgr.HideIndicator();
	}

	public void ViewMenuNoneState()
	{
		Hide_TootaView();
		m_tootaUIMgr.HideJoystick();
	}

	/// <summary>
	/// A new batter wears the equipped items, as the menu batter does.
	/// </summary>
	public void SetHitterPrefab()
	{
		if (!m_playMgr.IsLoadHitter())
		{
			m_hitterTrans.GetComponent<PlayerSettingManager>().ChangeAllEquip(1);
		}
	}

	public void SetHitCurFocus(bool _bFocus)
	{
		if (_bFocus)
		{
			Common.View(m_hitCourseObject.transform.Find("Focus"));
		}
		else
		{
			Common.Hide(m_hitCourseObject.transform.Find("Focus"));
		}
	}

	/// <summary>
	/// Chooses the pitch and, when the computer pitches, its end point (a strike or a ball), and
	/// starts the wind-up. The Speed mode clock runs again from here.
	/// </summary>
	public void Set_PitchingBall()
	{
		GameManager.GetInstance().m_timepause = false;
		if (IsAttack() || m_aIPlay)
		{
			m_tootaBallControl.m_endPosition = m_tootaBallControl.m_StrikeCenterPosition + new Vector3(Random.Range(-PITCH_RANGE, PITCH_RANGE), Random.Range(-PITCH_RANGE, PITCH_RANGE), 0f);
		}
		else
		{
			// A hand-controlled pitcher throws the power pitch whenever the gauge allows it.
			m_bPitTypePower = m_tootaUIMgr.m_skillGauegeUI.MaguAbleChecker();
			if (m_bPitTypePower)
			{
				m_tootaUIMgr.m_skillGauegeUI.useGaugePointForMagu();
			}
		}
		m_pitcherControl.Set_Pitching((short)Random.Range(0, SelectPitchingControl.PitMaxNum));
		SetTootaState(GEnum.TOOTA_STATE.TS_PITCHING);
	}

	public void SetAI_HittingType()
	{
		m_aiHitType = (GEnum.eAI_HITTYPE)Random.Range(0, (int)GEnum.eAI_HITTYPE.MAX);
	}

	public void SetAI_Hitting()
	{
		if (m_aiHitType == GEnum.eAI_HITTYPE.WAIT || m_hitterControl.IsSwing())
		{
			return;
		}
		float lead = (m_aiHitType == GEnum.eAI_HITTYPE.SWING_HIT) ? AI_HIT_LEAD : AI_MISS_LEAD;
		if (m_tootaBallControl.GetRemainTime() <= lead)
		{
			m_hitterControl.Set_Swing(false);
		}
	}

	/// <summary>
	/// The ball has reached the plate: a power swing always ends in the skill home run; otherwise
	/// the swing's timing band decides contact, and no contact is a strike or a ball.
	/// </summary>
	public void CheckHitting()
	{
		m_tootaUIMgr.HideIndicator();
		if (m_bHitTypePower && IsAttack())
		{
			StartCoroutine(MataHomerunCoroutine());
			return;
		}
		HitterControl.eSWINGTIME timing = m_hitterControl.IsSwing() ? m_hitterControl.SwingHitFrameCheck() : HitterControl.eSWINGTIME.MAX;
		if (timing == HitterControl.eSWINGTIME.SLOW || timing == HitterControl.eSWINGTIME.GOOD || timing == HitterControl.eSWINGTIME.FAST)
		{
			HitBall(timing);
			return;
		}
		m_hitterControl.SetMiss();
		m_bStrike = (timing != HitterControl.eSWINGTIME.MAX) || IsStrikeZone(m_tootaBallControl.m_endPosition);
		SetTootaState(GEnum.TOOTA_STATE.TS_RESULT);
	}

	bool IsStrikeZone(Vector3 _pos)
	{
		Vector3 diff = _pos - m_tootaBallControl.m_StrikeCenterPosition;
		return Mathf.Abs(diff.x) <= STRIKEZONE_HALF && Mathf.Abs(diff.y) <= STRIKEZONE_HALF;
	}

	/// <summary>
	/// Late swings (SLOW) go to right field, early ones (FAST) are pulled to left; GOOD flies
	/// farthest. The equipped items add power (speed) and contact (a narrower spread).
	/// </summary>
	void HitBall(HitterControl.eSWINGTIME _timing)
	{
		Vector3 hitPos = m_tootaBallTrans.position;
		m_tootaBallControl.m_hitFlag = true;
		m_tootaBallControl.m_bHittingBall = true;
		m_tootaBallControl.m_batFrame = m_hitterControl.m_hittingAniFrame;

		bool good = (_timing == HitterControl.eSWINGTIME.GOOD);
		float spread = 20f * (1f - ClientData.GetContact());
		float angleX = 90f + 30f * (_timing - HitterControl.eSWINGTIME.GOOD) + Random.Range(-spread, spread);
		float angleY = Random.Range(8f, 38f);
		float v = (good ? Random.Range(36f, 46f) : Random.Range(26f, 38f)) * (1f + ClientData.GetPower());

		SetEffect_Hit(good ? EFFECT_HITTYPE.EFFECT_HITTYPE_POWER : EFFECT_HITTYPE.EFFECT_HITTYPE_NORMAL, hitPos, 1f);
		BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "HitPower", false, false, true);

		Ball ball = m_defenceMgr.m_hittingBall;
		ball.SetBall(angleX, angleY, v, hitPos, true, true);
		m_tootaBallTrans.gameObject.SetActive(false);
		if (ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun)
		{
			StartCoroutine(HomerunReplayCoroutine(hitPos));
		}
		else
		{
			m_defenceMgr.HittingBall();
		}
	}

	/// <summary>
	/// A home run is first replayed at the plate from four angles (IngameEffect), then flies.
	/// </summary>
	IEnumerator HomerunReplayCoroutine(Vector3 _hitPos)
	{
		IngameEffect.GetInstance().SetFocusPos(_hitPos);
		IngameEffect.GetInstance().InitHomerunEffect();
		while (IngameEffect.GetInstance().IsReplaying())
		{
			yield return null;
		}
		HideEffect_Hit();
		m_tootaBallTrans.gameObject.SetActive(false);
		m_defenceMgr.HittingBall();
	}

	/// <summary>
	/// The skill swing and its cut-in hide the main camera and the UI; both come back before the
	/// ball goes straight to the home-run outcome.
	/// </summary>
	IEnumerator MataHomerunCoroutine()
	{
		Vector3 hitPos = m_tootaBallTrans.position;
		m_tootaBallControl.m_hitFlag = true;
		m_tootaBallControl.m_bHittingBall = true;
		m_tootaBallTrans.gameObject.SetActive(false);
		m_hitterControl.StartMataAnimation();
		yield return new WaitForSeconds(MATA_CUTIN_TIME);

		m_mainCamTrans.gameObject.SetActive(true);
		// The spent gauge shows the power swing button again only when it is full again.
		m_tootaUIMgr.NoneActiveGaugeForMata();
		BaseSingleton<UIManager>.GetInstance().uiparent.gameObject.SetActive(true);
		m_bHitTypePower = false;
		m_defenceMgr.m_hittingBall.SetBall(90f, 30f, 50f, hitPos, true, true);
		m_defenceMgr.HittingBallHomerunDirect();
	}

	/// <summary>
	/// Counts the strike or ball of a pitch without contact (AddStrike and AddBall only compare),
	/// moves the batter on after a strike-out, ends the game as Fielder.SetChangeToota does, or
	/// goes on to the next pitch.
	/// </summary>
	public void EndResult()
	{
		GameManager gm = GameManager.GetInstance();
		if (m_bStrike)
		{
			gm.m_strikeCount++;
			gm.AddStrike();
		}
		else
		{
			gm.m_ballCount++;
			gm.AddBall();
		}
		if (m_bCallAddBatterIndex)
		{
			m_defenceMgr.AddBatterIdx();
		}

		if (gm.m_gameCount >= GameManager.GAME_MAX && (m_playMgr.m_iGameMode == (int)GEnum.GameMode.Normal || m_playMgr.m_iGameMode == (int)GEnum.GameMode.Challenge))
		{
			gm.MakeGameOver();
		}
		else if (gm.m_time >= GameManager.TIME_MAX && m_playMgr.m_iGameMode == (int)GEnum.GameMode.Redo)
		{
			gm.MakeGameOver();
		}
		else
		{
			m_playMgr.SetState(PlayManager.State.HitterView);
		}
	}

	#region Camera
	/// <summary>
	/// Moves the main camera to pos looking at rot over _time seconds, then calls the method of
	/// this class named _endCallback. The pose before the move is kept in the backups.
	/// </summary>
	public void SetMoveCameraWorking(float _time, Vector3 _pos, Vector3 _rot, string _endCallback)
	{
		m_posMoveCameraWorking_backup = m_mainCamTrans.position;
		m_rotMoveCameraWorking_backup = m_camLookTarget;
		m_moveCameraSrcPos = m_mainCamTrans.position;
		m_moveCameraSrcLook = m_camLookTarget;
		m_moveCameraDesPos = _pos;
		m_moveCameraDesLook = _rot;
		m_moveCameraTime = _time;
		m_moveCameraPassedTime = 0f;
		m_moveCameraCallback = _endCallback;
		m_bMoveCameraWorking = true;
	}

	public void UpdateMoveCameraWorking()
	{
		if (!m_bMoveCameraWorking)
		{
			return;
		}
		m_moveCameraPassedTime += Time.deltaTime;
		float r = (m_moveCameraPassedTime < m_moveCameraTime) ? m_moveCameraPassedTime / m_moveCameraTime : 1f;
		mainCamera_MoveTargetPos(Vector3.Lerp(m_moveCameraSrcPos, m_moveCameraDesPos, r), 1f);
		mainCamera_RotateTarget(Vector3.Lerp(m_moveCameraSrcLook, m_moveCameraDesLook, r), 1f);
		if (r >= 1f)
		{
			m_bMoveCameraWorking = false;
			if (!string.IsNullOrEmpty(m_moveCameraCallback))
			{
				GetType().GetMethod(m_moveCameraCallback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
			}
		}
	}

	void SelectPitchingCursorCreate()
	{
		m_tootaUIMgr.m_SelectPitControl.SelectPitchingCursor_Create();
	}

	public void mainCamera_MoveTargetPos(Vector3 _target, float _lerp)
	{
		m_mainCamTrans.position = Vector3.Lerp(m_mainCamTrans.position, _target, _lerp);
	}

	public void mainCamera_RotateTarget(Vector3 _target, float _lerp)
	{
		m_camLookTarget = Vector3.Lerp(m_camLookTarget, _target, _lerp);
		m_mainCamTrans.LookAt(m_camLookTarget);
	}

	public GEnum.CAMERA_ANGLETYPE GetTootaCameraAngleType()
	{
		return m_cameraAngleType;
	}

	/// <summary>
	/// Pitcher angles view the plate from behind the mound, the others are the batting camera;
	/// _bMove moves there over half a second instead of at once.
	/// </summary>
	public void Set_TootaMainCameraAngle(GEnum.CAMERA_ANGLETYPE _type, bool _bMove)
	{
		m_cameraAngleType = _type;
		bool pitcher = _type >= GEnum.CAMERA_ANGLETYPE.CAMERA_ANGLETYPE_PITCHER1 && _type <= GEnum.CAMERA_ANGLETYPE.CAMERA_ANGLETYPE_PITCHERHITTING;
		Vector3 pos = pitcher ? m_pitcherViewPos : m_fixedCameraPosHitter;
		Vector3 look = pitcher ? m_pitcherViewLook : m_fixedCameraRotHitter;
		if (_bMove)
		{
			SetMoveCameraWorking(0.5f, pos, look, string.Empty);
		}
		else
		{
			m_bMoveCameraWorking = false;
			mainCamera_MoveTargetPos(pos, 1f);
			mainCamera_RotateTarget(look, 1f);
		}
	}

	public void Set_ShakeScreen()
	{
		m_shakeBasePos = m_mainCamTrans.position;
		m_shakeTime = SHAKE_TIME;
	}
	#endregion

	#region Effect
	public void PlaySwingEffect()
	{
		Common.Hide(m_hitterControl.batEffectObj);
		Common.View(m_hitterControl.batEffectObj);
	}

	public void SetEffect_Hit(EFFECT_HITTYPE _type, Vector3 _pos, float _scale)
	{
		HideEffect_Hit();
		m_hitEffect = Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect(m_hitEffectName[(int)_type]), _pos, Quaternion.identity);
		m_hitEffect.transform.localScale = Vector3.one * _scale;
	}

	public void HideEffect_Hit()
	{
		Common.Delete(m_hitEffect);
		m_hitEffect = null;
	}
	#endregion
}
