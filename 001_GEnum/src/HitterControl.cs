/*
 * Drives the batter's animator through idle, take-back, swing, miss and the special "Mata"
 * sequence, reading game state from the TootaManager singleton fetched in Init. Input handlers
 * call Set_Swing or Set_MataActive. Set_Swing writes the aim point into the PosX/PosY animator
 * floats and starts a fixed-step counter that SwingHitFrameCheck turns into a timing grade. During
 * a home-run replay run by IngameEffect, HitterBaseBallUpdate replays the hit sound and effect and
 * pins the swing pose. SetData must run before swings and the Mata sequence, since it fills the
 * effect pools that the coroutines draw from and that Quit removes.
 */
using System.Collections;
using UnityEngine;

public class HitterControl : PlayerCtrl
{
	[HideInInspector]
	private TootaManager m_tootaMgr;

	/// <summary>
	/// Full-path hashes of base-layer states, always played on layer 0; they must match the state
	/// names in the animator controller.
	/// </summary>
	public static int m_idleState = Animator.StringToHash("Base Layer.Idle");

	public static int m_takebackState = Animator.StringToHash("Base Layer.TakeBack");

	public static int m_swingState = Animator.StringToHash("Base Layer.Swing");

	public static int m_swingMataState = Animator.StringToHash("Base Layer.Mata");

	public static int m_swingMataTakebackState = Animator.StringToHash("Base Layer.MataTakeBack");

	[HideInInspector]
	public bool m_swingAniPlay;

	[HideInInspector]
	public GEnum.SWING_DIRECTION swingDirection;

	/// <summary>
	/// Makes the replay hit sound and effect in HitterBaseBallUpdate play once per swing; Set_Swing
	/// clears it, so each replay angle plays them again.
	/// </summary>
	private bool m_effectPlay;

	private GameObject m_mataCastEff;

	private GameObject m_mataUIBaseEff;

	private GameObject m_mataCutInEff;

	private GameObject m_mataSkillName;

	private GameObject m_hrEff;

	public GameObject batEffectObj;

	public Transform hitterBatTrans;

	/// <summary>
	/// Read by IsSwing and SetMiss, and by the repeat guards in Set_BeforeSwing and Set_MataActive.
	/// </summary>
	private HitterControl.eHITTERSTATE m_nowHitterState;

	/// <summary>
	/// Fixed steps counted by FixedUpdate since Set_Swing started a swing in the hitting state;
	/// SwingHitFrameCheck grades it.
	/// </summary>
	public int m_hittingAniFrame;

	/// <summary>
	/// Head look-at weight used by OnAnimatorIK; set to 0.1 while the ball is tracked and decayed
	/// by UpdateLookAtWeight after a swing.
	/// </summary>
	private float m_lookAtWeight;

	private bool m_lookAtWeightFlag;

	protected override void Open()
	{
		base.Open();
	}

	protected override void Quit()
	{
		base.Quit();
		// These names must match the ones used in SetData and in the coroutines that activate the
		// pools.
		JPoolManager.RemovePool("mataCastEff");
		JPoolManager.RemovePool("mataUIBaseEff");
		JPoolManager.RemovePool("mataCutInEff");
		JPoolManager.RemovePool("mataSkillName");
		JPoolManager.RemovePool("hrEff");
	}

	protected override void Init()
	{
		base.Init();
		this.m_swingAniPlay = false;
		// Every later call uses this cached manager, so Init must run before any swing, key event
		// or IK callback.
		this.m_tootaMgr = TootaManager.GetInstance();
	}

	protected override void Loop()
	{
		base.Loop();
		this.HitterBaseBallUpdate();
	}

	/// <summary>
	/// Registers the home-run and power-swing effect pools with one instance each and caches the
	/// bat bone; call before any swing so hitterBatTrans is set.
	/// </summary>
	public void SetData()
	{
		JPoolManager.AddPool("hrEff", BaseSingleton<LoadingManager>.GetInstance().LoadAtPath("EffectPrefabs/InGame/Effect_UI/fxp_Common_Homerun_uifx") as GameObject, 1);
		JPoolManager.AddPool("mataCastEff", BaseSingleton<LoadingManager>.GetInstance().LoadAtPath("EffectPrefabs/InGame/Effect_Character/fxp_mata_casting_01") as GameObject, 1);
		JPoolManager.AddPool("mataUIBaseEff", BaseSingleton<LoadingManager>.GetInstance().LoadAtPath("EffectPrefabs/InGame/Effect_UI/fxp_mata_uibase") as GameObject, 1);
		JPoolManager.AddPool("mataCutInEff", BaseSingleton<LoadingManager>.GetInstance().LoadAtPath("EffectPrefabs/InGame/Effect_UI/fxp_mata_cutin") as GameObject, 1);
		JPoolManager.AddPool("mataSkillName", BaseSingleton<LoadingManager>.GetInstance().LoadAtPath("EffectPrefabs/InGame/Effect_UI/fxp_mata_skillname") as GameObject, 1);
		// GetBatterBatHand returns true, so the left-hand bone path is the one taken.
		if (this.GetBatterBatHand())
		{
			this.hitterBatTrans = this.m_Trans.Find("Center/DCver2/DCver2 Pelvis/DCver2 Spine/DCver2 Spine1/DCver2 Spine2/DCver2 Spine3/DCver2 Neck/DCver2 L Clavicle/DCver2 L UpperArm/DCver2 L Forearm/DCver2 L Hand/L_Bat");
		}
		else
		{
			this.hitterBatTrans = this.m_Trans.Find("Center/DCver2/DCver2 Pelvis/DCver2 Spine/DCver2 Spine1/DCver2 Spine2/DCver2 Spine3/DCver2 Neck/DCver2 R Clavicle/DCver2 R UpperArm/DCver2 R Forearm/DCver2 R Hand/R_Bat");
		}
	}

	private bool GetBatterBatHand()
	{
		return true;
	}

	public void Init_Ani()
	{
		// Clearing m_swingAniPlay here lets the next Set_Swing pass its guard without being
		// forced.
		this.m_nowHitterState = HitterControl.eHITTERSTATE.IDLE;
		this.swingDirection = GEnum.SWING_DIRECTION.SWING_DIRECTION_CENTER;
		this.m_swingAniPlay = false;
	}

	public void PlayIdle()
	{
		this.m_animator.Play(HitterControl.m_idleState, 0, 0f);
	}

	public void Set_BeforeSwing()
	{
		// Repeat calls while already waiting are ignored, so the take-back is not restarted
		// mid-animation.
		if (this.CheckNowHitterState(HitterControl.eHITTERSTATE.BEFORESWING))
		{
			return;
		}
		this.SetSwingPos_reset();
		this.m_nowHitterState = HitterControl.eHITTERSTATE.BEFORESWING;
		// With the power hit type set by ProcSpecialKeyDownEvent, the take-back clip is skipped
		// and only the noneswing flag is cleared.
		if (!this.m_tootaMgr.m_bHitTypePower)
		{
			this.m_animator.Play(HitterControl.m_takebackState, 0, 0f);
		}
		this.m_animator.SetBool("noneswing", false);
	}

	public bool IsSwing()
	{
		// True only after a swing started in the hitting state that no miss or other state has
		// replaced.
		return this.m_swingAniPlay && this.m_nowHitterState == HitterControl.eHITTERSTATE.SWING;
	}

	public bool CheckNowHitterState(HitterControl.eHITTERSTATE _check)
	{
		return this.m_nowHitterState == _check;
	}

	public void SetMiss()
	{
		// Only a swing whose ball was not hit can become a miss.
		if (this.CheckNowHitterState(HitterControl.eHITTERSTATE.SWING) && !this.m_tootaMgr.m_tootaBallControl.m_hitFlag)
		{
			// The miss animation needs two or more strikes, or IsAttack false with m_bPitTypePower
			// set; otherwise the state stays SWING.
			if (GameManager.GetInstance().m_strikeCount >= 2 || (!this.m_tootaMgr.IsAttack() && this.m_tootaMgr.m_bPitTypePower))
			{
				this.m_animator.SetBool("Miss", true);
				this.m_nowHitterState = HitterControl.eHITTERSTATE.MISS;
			}
		}
	}

	public void ResetMiss()
	{
	}

	public void Set_MataActive()
	{
		if (this.CheckNowHitterState(HitterControl.eHITTERSTATE.MATACASTING))
		{
			return;
		}
		this.SetSwingPos_reset();
		this.m_nowHitterState = HitterControl.eHITTERSTATE.MATACASTING;
		this.m_animator.SetBool("noneswing", false);
		// Clears the Miss and noneswing bools left by an earlier pitch before the Mata take-back
		// plays.
		this.m_animator.SetBool("Miss", false);
		this.m_animator.Play(HitterControl.m_swingMataTakebackState);
		// The casting effect appears 0.4 s later at the hitter's position; MataCastEffOff, called
		// from StartMataAnimation, returns it to its pool.
		base.StartCoroutine(this.mataCastingCoroutine());
	}

	private IEnumerator mataCastingCoroutine()
	{
		yield return new WaitForSeconds(0.4f);
		Transform _effTrans = JPoolManager.ActivatePool<Transform>("mataCastEff");
		this.m_mataCastEff = _effTrans.gameObject;
		_effTrans.position = base.transform.position;
	}

	public void Set_Swing(bool _forced = false)
	{
		// A second press during a swing is ignored; IngameEffect passes _forced so that every
		// replay angle can restart the swing.
		if (this.m_swingAniPlay && !_forced)
		{
			return;
		}
		// Only a swing in the hitting state starts the timing counter; a forced replay swing in
		// another state leaves the counter as it was.
		if (this.m_tootaMgr.nowState == GEnum.TOOTA_STATE.TS_HITTING)
		{
			this.m_swingAniPlay = true;
			this.m_hittingAniFrame = 0;
		}
		this.m_effectPlay = false;
		this.m_nowHitterState = HitterControl.eHITTERSTATE.SWING;
		this.m_animator.SetFloat("hand", 0f);
		this.SetSwingPos(this.m_tootaMgr.m_tootaBallControl.m_endPosition);
		// Starts at normalized time 0.1, skipping the first tenth of the clip.
		this.m_animator.Play(HitterControl.m_swingState, 0, 0.1f);
		this.m_animator.speed = 1f;
		this.m_tootaMgr.PlaySwingEffect();
		BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "Swing", false, false, true);
		// Starts the look-at decay carried out each Loop by UpdateLookAtWeight.
		this.InitLookAtWeight();
	}

	private float GetBatStartTime()
	{
		return 0.12f;
	}

	/// <summary>
	/// Only x and y of the target reach the swing blend; z is ignored.
	/// </summary>
	public void SetSwingPos(Vector3 pos)
	{
		this.m_animator.SetFloat("PosX", pos.x);
		this.m_animator.SetFloat("PosY", pos.y);
	}

	public void SetSwingPos_reset()
	{
		this.m_animator.SetFloat("PosX", 0f);
		this.m_animator.SetFloat("PosY", 0.55f);
	}

	private void OnAnimatorIK(int layer)
	{
		// While pitching, the head tracks the ball only once its z is above 3; during hitting it
		// always tracks at 0.1; in the result state it keeps the decaying weight with no new
		// target.
		if (this.m_tootaMgr.nowState == GEnum.TOOTA_STATE.TS_PITCHING && this.m_tootaMgr.m_tootaBallTrans.position.z > 3f)
		{
			this.m_lookAtWeight = 0.1f;
			this.m_animator.SetLookAtWeight(this.m_lookAtWeight);
			this.m_animator.SetLookAtPosition(TootaManager.GetInstance().m_tootaBallTrans.position);
		}
		else if (this.m_tootaMgr.nowState == GEnum.TOOTA_STATE.TS_HITTING)
		{
			this.m_lookAtWeight = 0.1f;
			this.m_animator.SetLookAtWeight(this.m_lookAtWeight);
			this.m_animator.SetLookAtPosition(this.m_tootaMgr.m_tootaBallTrans.position);
		}
		else if (this.m_tootaMgr.nowState == GEnum.TOOTA_STATE.TS_RESULT)
		{
			this.m_animator.SetLookAtWeight(this.m_lookAtWeight);
		}
	}

	public void InitLookAtWeight()
	{
		this.m_lookAtWeightFlag = true;
	}

	private void UpdateLookAtWeight()
	{
		// Runs once per Loop; from 0.1 the weight goes to 0.065, 0.03, then −0.005 clamped to 0,
		// so the decay lasts three calls and then switches itself off.
		if (this.m_lookAtWeightFlag)
		{
			this.m_lookAtWeight -= 0.035f;
			if (this.m_lookAtWeight <= 0f)
			{
				this.m_lookAtWeight = 0f;
				this.m_lookAtWeightFlag = false;
			}
		}
	}

	public void HitterBaseBallUpdate()
	{
		this.UpdateLookAtWeight();
		// Everything below runs only while IngameEffect is replaying a home run.
		if (IngameEffect.GetInstance().IsReplaying())
		{
			AnimatorStateInfo stateInfo = this.m_animator.GetCurrentAnimatorStateInfo(0);
			// The first time the clip passes 14% after Set_Swing, the hit sound and power effect
			// play at the replay focus point and the swing restarts from 0.
			if (stateInfo.normalizedTime >= 0.14f && !this.m_effectPlay)
			{
				this.m_effectPlay = true;
				// The south angle, last in the replay order, gets the full home-run sound; the
				// other angles get the power-hit sound.
				if (IngameEffect.GetInstance().GetCameraType() == IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_SOUTH)
				{
					BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "HitHomerunFull", false, false, true);
				}
				else
				{
					BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "HitPower", false, false, true);
				}
				this.m_tootaMgr.HideEffect_Hit();
				if (IngameEffect.GetInstance().GetCameraType() > IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_SOUTH)
				{
					this.m_tootaMgr.SetEffect_Hit(TootaManager.EFFECT_HITTYPE.EFFECT_HITTYPE_POWER, IngameEffect.GetInstance().GetFocusPos(), 2f);
				}
				else
				{
					this.m_tootaMgr.SetEffect_Hit(TootaManager.EFFECT_HITTYPE.EFFECT_HITTYPE_POWER, IngameEffect.GetInstance().GetFocusPos(), 10f);
				}
				this.m_tootaMgr.m_hitterControl.SetSwingPos(IngameEffect.GetInstance().GetFocusPos());
				this.m_animator.Play(HitterControl.m_swingState, 0, 0f);
			}
			else if (stateInfo.normalizedTime >= 0.14f && this.m_effectPlay)
			{
				this.m_tootaMgr.m_hitterControl.SetSwingPos(IngameEffect.GetInstance().GetFocusPos());
				// After the effect has played, the swing is held each update at the normalized
				// time returned by GetBatFrame.
				this.m_animator.Play(HitterControl.m_swingState, 0, this.m_tootaMgr.m_tootaBallControl.GetBatFrame());
			}
		}
	}

	public void ProcNormalKeyDownEvent()
	{
		// Marks the hit type as normal for Set_BeforeSwing to read; outside the hitting state, or
		// during a swing, setting the flag is all the press does.
		this.m_tootaMgr.m_bHitTypePower = false;
		if (this.m_tootaMgr.nowState == GEnum.TOOTA_STATE.TS_HITTING && !this.m_tootaMgr.m_hitterControl.IsSwing())
		{
			this.m_tootaMgr.m_hitterControl.Set_Swing(false);
		}
	}

	public void ProcSpecialKeyDownEvent()
	{
		// Setting the power flag first also makes the next Set_BeforeSwing skip the take-back.
		this.m_tootaMgr.m_bHitTypePower = true;
		if (this.m_tootaMgr.nowState == GEnum.TOOTA_STATE.TS_HITTING && !this.m_tootaMgr.m_hitterControl.IsSwing())
		{
			this.m_tootaMgr.m_hitterControl.Set_Swing(false);
		}
		else if (this.m_tootaMgr.nowState != GEnum.TOOTA_STATE.TS_HITTING)
		{
			BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "Tap", false, false, true);
			BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "MataButton", false, false, true);
			this.m_tootaMgr.m_tootaUIMgr.m_btn_Swing.SetActive(false);
			this.m_tootaMgr.m_tootaUIMgr.m_skillGauegeUI.useGaugePointForMagu();
			this.m_tootaMgr.m_hitterControl.Set_MataActive();
			this.m_tootaMgr.SetTootaState(GEnum.TOOTA_STATE.TS_PITCHER_WAIT);
			this.m_tootaMgr.m_nextStateCallTime += 3f;
		}
	}

	public void MataCastEffOff()
	{
		// Null until the casting coroutine has run once, so an earlier call does nothing.
		if (this.m_mataCastEff != null)
		{
			JPoolManager.InActivePool("mataCastEff", this.m_mataCastEff);
		}
	}

	public void StartMataAnimation()
	{
		// Hides the main camera and the UI root for the cut-in before the Mata swing and its
		// effect coroutine start.
		this.m_tootaMgr.m_mainCamTrans.gameObject.SetActive(false);
		BaseSingleton<UIManager>.GetInstance().uiparent.gameObject.SetActive(false);
		this.m_animator.Play(HitterControl.m_swingMataState, 0, 0f);
		this.MataCastEffOff();
		base.StartCoroutine(this.MataHRCoroutine());
	}

	private IEnumerator MataHRCoroutine()
	{
		// Each UI effect is parented to the UI camera at unit scale; sounds follow at 0 s, 2.3 s
		// and 4.3 s, with the home-run effect shown at the last.
		Transform _effTrans = JPoolManager.ActivatePool<Transform>("mataUIBaseEff");
		this.m_mataUIBaseEff = _effTrans.gameObject;
		_effTrans.parent = this.m_tootaMgr.m_uiCamera.transform;
		_effTrans.localScale = Vector3.one;
		_effTrans = JPoolManager.ActivatePool<Transform>("mataCutInEff");
		this.m_mataCutInEff = _effTrans.gameObject;
		_effTrans.parent = this.m_tootaMgr.m_uiCamera.transform;
		_effTrans.localScale = Vector3.one;
		_effTrans = JPoolManager.ActivatePool<Transform>("mataSkillName");
		this.m_mataSkillName = _effTrans.gameObject;
		_effTrans.parent = this.m_tootaMgr.m_uiCamera.transform;
		_effTrans.localScale = Vector3.one;
		BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "MataHit", false, false, true);
		yield return new WaitForSeconds(2.3f);
		BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "MataBomb", false, false, true);
		yield return new WaitForSeconds(2f);
		BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "MataFinish", false, false, true);
		_effTrans = JPoolManager.ActivatePool<Transform>("hrEff");
		this.m_hrEff = _effTrans.gameObject;
		_effTrans.parent = TootaManager.GetInstance().m_uiCamera.transform;
		_effTrans.localScale = Vector3.one;
	}

	public HitterControl.eSWINGTIME SwingHitFrameCheck()
	{
		// Two fixed steps per grade: frames 0–1 give NONE, 2–3 SLOW, 4–5 GOOD, 6–7 FAST and 8 or
		// more MISS; for example, frame 5 gives 5/2 = 2, which is GOOD.
		int timing = this.m_hittingAniFrame / 2;
		if (timing < 4)
		{
			return (HitterControl.eSWINGTIME)timing;
		}
		return HitterControl.eSWINGTIME.MISS;
	}

	private void FixedUpdate()
	{
		// Runs at the physics rate, so timing grades count fixed steps, not rendered frames.
		if (this.m_swingAniPlay)
		{
			this.m_hittingAniFrame++;
		}
	}

	public enum eHITTERSTATE
	{
		IDLE,
		BEFORESWING,
		SWING,
		MISS,
		MATACASTING,
		MAX
	}

	/// <summary>
	/// The first four values must keep this order, because SwingHitFrameCheck casts 0–3 straight to
	/// them.
	/// </summary>
	public enum eSWINGTIME
	{
		NONE,
		SLOW,
		GOOD,
		FAST,
		MISS,
		MAX
	}
}
