/*
 * Drives one fielder's Animator and tracks which animation it is playing. PlayAnim sets type
 * parameters and crossfades or plays named states, then records the played type and index in
 * m_currentAni, which CurrentAniType and the IsAutoMove checks read. OnAnimatorIK eases look-at
 * and hand IK weights toward the targets given by SetLookAt and SetHandIK. The GetAni*Frame
 * methods turn the frame tables into fixed-tick counts scaled by SetAnimSpeed, to be compared with
 * m_aniFrame, which FixedUpdate counts up and PlayAnim resets. The catcher methods split a
 * sideways catch into 0.3-unit move steps, advanced by SetMoveCheck before the catching pose
 * plays.
 */
using UnityEngine;

public class FielderAniManager : MonoBehaviour
{
	/// <summary>
	/// Counts FixedUpdate ticks since the last PlayAnim, which resets it to 0; compare it against
	/// the GetAni*Frame results.
	/// </summary>
	public int m_aniFrame;			// 현재 애니메이션 프레임
	public bool m_bThrowLeftHand;	// 왼손잡이
	public GEnum.DEFENCEPOSION m_defPos;
	public Animator m_anim;
	/// <summary>
	/// Cleared by every PlayAnim call.
	/// </summary>
	public bool m_throwEvent;		// 던지기 이벤트 체크
	public bool m_throwEventChecker;

	/// <summary>
	/// Look-at and hand IK blend weights, eased up and down on each OnAnimatorIK call and clamped
	/// to 0..1.
	/// </summary>
	float m_lookAtWeight;
	float m_handWeight;
	bool m_bLookAt;
	bool m_bHandIK;
	bool m_bGloveIK = true;

	Transform m_handIKTarget;
	Transform m_lookAtTarget;
	Vector3 m_handIKTargetVector;
	/// <summary>
	/// 0 means m_handIKTarget's position is read on each IK pass; 1 means the fixed
	/// m_handIKTargetVector is used.
	/// </summary>
	int m_handTargetType;
	
	/// <summary>
	/// Each table stores two entries per type value: [type*2] is the pre-input frame and [type*2+1]
	/// the total. The throw table covers 9 type values, catch 13 and tag 4, and larger values index
	/// past the end.
	/// </summary>
	int[] throwAniFrame = new int[] { 11, 19, 15, 24, 13, 35, 15, 36, 10, 15, 7, 11, 14, 30 , 42, 42 , 33, 42};	// 던지기 애니메이션 프레임 정의
	int[] catchAniFrame = new int[] { 8, 18, 20, 30, 8, 18, 8, 18, 8, 18, 8, 15, 8, 15, 8, 15, 8, 18, 8, 25, 12, 28, 6, 25, 10, 38};		// 잡기 애니메이션 프레임 정의
	int[] tagAniFrame = new int[] { 15, 30, 12, 22, 3, 35, 4, 37 };					// 태그 애니메이션 프레임 정의
	
	/// <summary>
	/// Frame scales set by SetAnimSpeed; they are zero until it runs, so every GetAni*Frame returns
	/// 0 before then.
	/// </summary>
	float tagAniFramePerFixedframe = 0;
	float throwAniFramePerFixedframe = 0;
	float catchAniFramePerFixedframe = 0;
	
	/// <summary>
	/// One slot per FielderAniType; after PlayAnim only the played type's slot holds its index, and
	/// all others are -1.
	/// </summary>
	float[] m_currentAni = new float[(int)FielderAniType.Max];

	bool bCatcherMovePos_Flag;
	private static int IdleState = Animator.StringToHash("Base Layer.Idle");
	private static int CatcherIdleState = Animator.StringToHash("Catcher Layer.Idle_Catcher");
	private static int CatcherState = Animator.StringToHash("Catcher Layer.CatchingBefore");
	private static int CatcherMoveLeftState = Animator.StringToHash("Catcher Layer.MoveLeft");
	private static int CatcherMoveRightState = Animator.StringToHash("Catcher Layer.MoveRight");

	/// <summary>
	/// Same state hash as CatcherIdleState, made public for CallToCatcherIdle.
	/// </summary>
	public static int m_idleState = Animator.StringToHash("Catcher Layer.Idle_Catcher");

	/// <summary>
	/// Remaining 0.3-unit steps of the catcher's side move; distanceMoveCharacter holds the signed
	/// leftover distance, negative when the ball is on the -x side.
	/// </summary>
	int catcherMovePos_Count;
	float distanceMoveCharacter;

	/// <summary>
	/// Sideways offset the catcher covers without stepping.
	/// </summary>
	float distanceCoverRange = 0.5f;

	Vector3 catchingMittPosition = Vector3.zero;
	// Use this for initialization
	void Start()
	{
		// InitAnimation must run first, because ParameterInit writes through m_anim.
		InitAnimation();
		ParameterInit();
	}

	public void InitAnimation()
	{
		if (m_anim == null)
		{
			m_anim = GetComponent<Animator>();
		}	
		for (int i = 0; i < m_currentAni.Length; i++)
		{
			// With -1 in every slot, CurrentAniType reports None.
			m_currentAni[i] = -1;
		}
	}
	
	/**
	 * @brief		(< Callback > FixedUpdate)
	 */
	void FixedUpdate()
	{
		m_aniFrame++;
	}

	/**
	 * @brief		(< Callback > ) 애니메이션 LookAt, IK 설정 함수
	*/
	public void SetLookAt(bool bLookAt, Transform target = null)
	{
		m_bLookAt = bLookAt;
		m_lookAtTarget = target;
	}
	public void SetHandIK(bool bHandIK, bool bGloveIK, Transform target = null)
	{
		m_bHandIK = bHandIK;
		m_bGloveIK = bGloveIK;
		m_handIKTarget = target;
		m_handTargetType = 0;
	}

	public void SetHandIK(bool bHandIK, bool bGloveIK, Vector3 targetVector)
	{
		m_bHandIK = bHandIK;
		m_bGloveIK = bGloveIK;
		m_handIKTargetVector = targetVector;
		m_handTargetType = 1;
	}

	void OnAnimatorIK(int layer)
	{	
		if (m_bLookAt && m_lookAtTarget != null)
		{
			// The fielder looks at the target only while it is more than 3 units away on the XZ
			// plane; when it is closer, the weight fades out.
			if (Common.DistanceXZ(transform.position, m_lookAtTarget.position) > 3)
			{				
				// The weight is applied before it grows, so the first call from 0 applies nothing.
				// Rising 0.06 per call it reaches 1 after 17 calls; falling 0.02 per call it takes
				// 50 calls to go from 1 to 0. Unity calls OnAnimatorIK once per IK-enabled layer,
				// so with two such layers these rates double per frame.
				if (m_lookAtWeight > 0)
				{
					m_anim.SetLookAtWeight(m_lookAtWeight);
					m_anim.SetLookAtPosition(m_lookAtTarget.position);
				}
				m_lookAtWeight += 0.06f;
				if (m_lookAtWeight > 1)
					m_lookAtWeight = 1;
			}
			else
			{
				m_lookAtWeight -= 0.02f;
				if (m_lookAtWeight > 0)
				{
					m_anim.SetLookAtWeight(m_lookAtWeight);
				}
				if (m_lookAtWeight < 0)
					m_lookAtWeight = 0;
			}
		}
		else
		{
			m_lookAtWeight -= 0.02f;
			if (m_lookAtWeight > 0)
			{
				m_anim.SetLookAtWeight(m_lookAtWeight);
			}
			if (m_lookAtWeight < 0)
				m_lookAtWeight = 0;
		}
		
		if (m_bHandIK)
		{
			if (m_handWeight > 0)
			{
				// Type 0 copies the Transform's position into the vector on each pass, so the hand
				// tracks a moving target; m_handIKTarget must not be null then.
				if (m_handTargetType == 0)
				{
					m_handIKTargetVector = m_handIKTarget.position;
				}
				// For a right-handed thrower the glove is the left hand and the throwing hand the
				// right; for a left-handed thrower the two swap.
				if (!m_bThrowLeftHand)
				{
					if (m_bGloveIK)
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.LeftHand, m_handIKTargetVector);
					}
					else
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.RightHand, m_handIKTargetVector);
					}
				}
				else
				{
					if (m_bGloveIK)
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.RightHand, m_handIKTargetVector);
					}
					else
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.LeftHand, m_handIKTargetVector);
					}
				}
				
			}
			// The hand weight rises 0.02 per call, reaching 1 after 50 calls.
			m_handWeight += 0.02f;
			if (m_handWeight > 1)
				m_handWeight = 1;
		}
		else
		{
			// While disabled, the hand keeps easing toward the last stored vector, so it leaves
			// the target smoothly; the weight falls 0.05 per call, from 1 to 0 in 20 calls.
			if (m_handWeight > 0)
			{
				if (!m_bThrowLeftHand)
				{
					if (m_bGloveIK)
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.LeftHand, m_handIKTargetVector);
					}
					else
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.RightHand, m_handIKTargetVector);
					}
				}
				else
				{
					if (m_bGloveIK)
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.RightHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.RightHand, m_handIKTargetVector);
					}
					else
					{
						m_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, m_handWeight);
						m_anim.SetIKPosition(AvatarIKGoal.LeftHand, m_handIKTargetVector);
					}
				}
				
			}			
			m_handWeight -= 0.05f;
			if (m_handWeight < 0)
				m_handWeight = 0;
		}
	}

	public bool IsAutoMoveCurrnetAni()
	{
		// Casts the stored float index back to its enum; all three catch-related types share
		// FielderCatchingType.
		FielderAniType type = CurrentAniType();

		switch (type)
		{			
			case FielderAniType.CatchBefore:
			case FielderAniType.Catch:
			case FielderAniType.CatchError:
				return IsAutoMoveAni((FielderCatchingType)CurrentAni(type));

			case FielderAniType.Throw:
				return IsAutoMoveAni((FielderThrowType)CurrentAni(type));
		}
		return false;
	}

	public bool IsAutoMoveAni(FielderCatchingType type)
	{
		switch (type)
		{
			case FielderCatchingType.GroundBallCatch_Run_F:
			case FielderCatchingType.GroundBallCatch_Run_R:
			case FielderCatchingType.GroundBallCatch_Run_L:
			case FielderCatchingType.HandCatch:
			case FielderCatchingType.SlidingCatch:
			case FielderCatchingType.DivingCatch:
			case FielderCatchingType.Base1SpecialCatch:
				return true;
		}

		return false;
	}

	public bool IsAutoMoveAni(FielderThrowType type)
	{
		switch (type)
		{
			case FielderThrowType.Infielder:
			case FielderThrowType.Outfielder:
			case FielderThrowType.Jump:
			case FielderThrowType.JumpBehind:
			case FielderThrowType.Toss:
			case FielderThrowType.Cancel:
			case FielderThrowType.Knock:
				return true;
		}
		return false;
	}

	public Transform GetThrowHandTransform()
	{
		Transform t = null;
		if (m_bThrowLeftHand)
		{
			// Looks up the throwing-hand bone by name and falls back to the root transform when it
			// is not found, so callers get a Transform rather than null.
			t = Common.GetBoneTrans(transform, "Bip001 L Hand");
		}
		else
		{
			t = Common.GetBoneTrans(transform, "Bip001 R Hand");
		}
		if (t == null)
		{
			t = transform;
		}
		return t;
	}

	public Transform GetCatchGloveTransform()
	{
		Transform t = null;
		if (m_bThrowLeftHand)
		{
			// The glove bone is the opposite hand to GetThrowHandTransform's.
			t = Common.GetBoneTrans(transform, "Bip001 R Hand");
		}
		else
		{
			t = Common.GetBoneTrans(transform, "Bip001 L Hand");
		}
		if (t == null)
		{
			t = transform;
		}
		return t;
	}

	/**
	 * @brief 피처 애니메이션 파라메터를 초기화 한다.
	 */
	void ParameterInit()
	{
		// Copies the handedness and defence-position fields into the Animator once at startup;
		// later changes to those fields are not pushed here.
		m_anim.SetFloat("RunSpeed", 0);
		m_anim.SetFloat("CatchType", -1);
		m_anim.SetFloat("ThrowType", -1);
		m_anim.SetFloat("TagType", -1);
		m_anim.SetBool("IsLeftHand", m_bThrowLeftHand);
		m_anim.SetFloat("DefencePosition", (int)m_defPos);
	}

	public void SetCatchPosY(float posY)
	{
		m_anim.SetFloat("CatchPosY", posY);
	}
	public void SetCatchToThrowAngleDiff(float angleDiff)
	{
		m_anim.SetFloat("CatchToThrowAngleDiff", angleDiff);
	}

	/**
	 * @brief 피처 애니메이션을 플레이 한다
	 * @param type 피처 애니메이션 타입(대기, 뛰기, 캐칭, 던지기, 태그)
	 * @param ani 애니메이션 인덱스
	 */
	public void PlayAnim(FielderAniType type, float ani, float fadeValue = 0)
	{
		if (m_anim == null)
		{
			InitAnimation();
		}
		switch (type)
		{
			case FielderAniType.Idle:
				// Each case skips the Animator while it is not initialized, yet the bookkeeping at
				// the end still records the type and index, so a repeat call with the same
				// arguments afterwards leaves the Animator untouched.
				if (m_anim.isInitialized)
				{
					// Leaving Run plays the RunToIdle state; otherwise Idle is crossfaded only
					// when Idle is not already current (its slot is -1).
					if (CurrentAniType() == FielderAniType.Run)
					{
						m_anim.Play("RunToIdle");
					}
					else
					{
						// Idle State에서 현재상태가 Idle인지를 확인
						if (m_currentAni[(int)type] == -1)
						{
							m_anim.CrossFade("Idle", fadeValue);
						}
					}
					// Idle parameters update only when the idle index changes, so a repeat call
					// does nothing here.
					if (m_currentAni[(int)type] != ani)
					{
						// Idle Type에서 현재상태가 ani가 다른 ani인지를 확인
						m_anim.SetBool("bPitching", false);
						m_anim.SetFloat("RunSpeed", 0);
						m_anim.SetFloat("IdleType", ani);
					}
				}
				break;

			case FielderAniType.CallPlay:
				if (m_anim.isInitialized)
				{
					{
						// Most cases restart their state only when this type and index are not
						// already current, so calling every frame does not restart the clip.
						if (m_currentAni[(int)type] != ani)
						{
							m_anim.CrossFade("CallPlay", fadeValue);
						}
					}
				}
				break;

			case FielderAniType.WarmUp:
				if (m_anim.isInitialized)
				{
					if (m_currentAni[(int)type] != ani)
					{
						m_anim.SetFloat("WarmUpType", ani);
						m_anim.CrossFade("WarmUp", fadeValue);
					}
				}
				break;

			case FielderAniType.Walk:
				if (m_anim.isInitialized)
				{
					if (m_currentAni[(int)type] != ani)
					{
						m_anim.SetFloat("WalkType", ani);
						m_anim.CrossFade("Walk", fadeValue);
					}
				}
				break;

			case FielderAniType.Run:
				if (m_anim.isInitialized)
				{
					// Coming from Idle plays IdleToRun, and Run starts only if not already
					// running; RunSpeed updates on every call, so the speed can change mid-run
					// without a restart.
					if (CurrentAniType() == FielderAniType.Idle)
					{
						m_anim.Play("IdleToRun");
					}
					else
					{
						if (m_currentAni[(int)type] == -1)
						{
							m_anim.Play("Run");
						}
					}				
					m_anim.SetFloat("RunSpeed", ani);
				}
				break;

			case FielderAniType.CatchBefore:
				if (m_anim.isInitialized)
				{
					if (m_currentAni[(int)type] != ani)
					{
						m_anim.SetFloat("CatchType", ani);
						m_anim.CrossFade("catch_before", fadeValue);
					}
				}
				break;

			case FielderAniType.Catch:
				if (m_anim.isInitialized)
				{
					if (m_currentAni[(int)type] != ani)
					{
						m_anim.SetFloat("CatchType", ani);
						m_anim.CrossFade("Catch", fadeValue);
					}
				}
				break;

			case FielderAniType.CatchError:
				if (m_anim.isInitialized)
				{
					if (m_currentAni[(int)type] != ani)
					{
						// The index is not passed to the Animator here; it only feeds the repeat
						// check and CurrentAni.
						m_anim.CrossFade("CatchError", fadeValue);
					}
				}
				break;

			case FielderAniType.Throw:
				if (m_anim.isInitialized)
				{
					if (m_currentAni[(int)type] != ani)
					{
						m_anim.SetFloat("ThrowType", ani);
						m_anim.CrossFade("Throw", fadeValue);
						// The float index is compared with the enum's int value; only the Knock
						// throw sets bKnockThrow.
						if(ani == (int)FielderThrowType.Knock)
						{
							m_anim.SetBool("bKnockThrow", true);
						}
						else
						{
							m_anim.SetBool("bKnockThrow", false);
						}
					}
				}
				break;

			case FielderAniType.Tag:
				if (m_anim.isInitialized)
				{
					if (m_currentAni[(int)type] != ani)
					{
						m_anim.SetFloat("TagType", ani);
						m_anim.CrossFade("Tag", fadeValue);
					}
				}
				break;
		}
		// Clears every slot and records only this one, keeping the single-current-animation rule
		// that CurrentAniType relies on; passing ani = -1 leaves all slots at -1, so
		// CurrentAniType reports None.
		for (int i = 0; i < m_currentAni.Length; i++)
		{
			m_currentAni[i] = -1;
		}
		m_currentAni[(int)type] = ani;
		m_throwEvent = false;
		m_aniFrame = 0;
	}

	/**
	 * @brief		애니메이션 파라메터 값을 세팅 한다
	 * @param 		float 			파라메터 이름
	 * @param		bool			파라메터 값
	*/
	public void SetParameter(string parm, float value)
	{
		m_anim.SetFloat(parm, value);
	}

	/**
	 * @brief		애니메이션 파라메터 값을 세팅 한다
	 * @param 		bool 			파라메터 이름
	 * @param		bool			파라메터 값
	*/
	public void SetParameter(string parm, bool value)
	{
		m_anim.SetBool(parm, value);
	}

	/**
	 * @brief		애니메이션 재생 속도를 변경합니다.
	 */
	public void SetAnimSpeed()
	{
		// Scales playback by Common.t relative to 0.02: a Common.t of 0.01 gives speed 0.5.
		float factor = Common.t / 0.02f;
		SetAnimSpeed(factor);
	}
	public void SetAnimSpeed(float speed)
	{
		m_anim.speed = speed;
		// The frame scales are inverse to the speed: at speed 1, catch and throw frames scale by
		// 1.4 and tag frames by 1; at 0.5 they become 2.8 and 2.
		tagAniFramePerFixedframe = 1.0f / speed;
		throwAniFramePerFixedframe = 1.4f / speed;
		catchAniFramePerFixedframe = 1.4f / speed;
	}
	
	/**
	 * @brief	캐칭 애니메이션 선입력 값을 리턴
	 * @param	type	캐칭 타입
	 * @return	선입력 프레임
	 */
	public int GetAniPreFrame(FielderCatchingType type)
	{
		// At speed 1, catch type 0 (entries 8 and 18) gives pre = (int)(8 * 1.4) = 11, total =
		// (int)25.2 = 25 and after = (int)(10 * 1.4) = 14. Each result is truncated separately, so
		// after need not equal total minus pre.
		return (int)(catchAniFrame[(int)type * 2] * catchAniFramePerFixedframe);
	}

	/**
	 * @brief	캐칭 애니메이션 총 프레임 값을 리턴
	 * @param	type	캐칭 타입
	 * @return	총 프레임
	 */
	public int GetAniTotFrame(FielderCatchingType type)
	{
		return (int)(catchAniFrame[(int)type * 2 + 1] * catchAniFramePerFixedframe);
	}

	/**
	 * @brief	캐칭 애니메이션 후입력 값을 리턴
	 * @param	type	캐칭 타입
	 * @return	후입력 프레임
	 */
	public int GetAniAfterFrame(FielderCatchingType type)
	{
		return (int)((catchAniFrame[(int)type * 2 + 1] - catchAniFrame[(int)type * 2]) * catchAniFramePerFixedframe);
	}

	/**
	 * @brief	던지기 애니메이션 선입력 값을 리턴
	 * @param	type	던지기 타입
	 * @return	선입력 프레임
	 */
	public int GetAniPreFrame(FielderThrowType type)
	{
		return (int)(throwAniFrame[(int)type * 2] * throwAniFramePerFixedframe);
	}

	/**
	 * @brief	던지기 애니메이션 총 프레임 값을 리턴
	 * @param	type	던지기 타입
	 * @return	총 프레임
	 */
	public int GetAniTotFrame(FielderThrowType type)
	{
		return (int)(throwAniFrame[(int)type * 2 + 1] * throwAniFramePerFixedframe);
	}

	/**
	 * @brief	던지기 애니메이션 후입력 값을 리턴
	 * @param	type	던지기 타입
	 * @return	후입력 프레임
	 */
	public int GetAniAfterFrame(FielderThrowType type)
	{
		return (int)((throwAniFrame[(int)type * 2 + 1] - throwAniFrame[(int)type * 2]) * throwAniFramePerFixedframe);
	}

	/**
	 * @brief	태그 애니메이션 선입력 값을 리턴
	 * @param	type	태그 타입
	 * @return	선입력 프레임
	 */
	public int GetAniPreFrame(FielderAniTagType type)
	{
		return (int)(tagAniFrame[(int)type * 2] * tagAniFramePerFixedframe);
	}

	/**
	 * @brief	태그 애니메이션 후입력 값을 리턴
	 * @param	type	태그 타입
	 * @return	후입력 프레임
	 */
	public int GetAniAfterFrame(FielderAniTagType type)
	{
		return (int)((tagAniFrame[(int)type * 2 + 1] - tagAniFrame[(int)type * 2]) * tagAniFramePerFixedframe);
	}

	/**
	 * @brief	태그 애니메이션 총 프레임 값을 리턴
	 * @param	type	태그 타입
	 * @return	총 프레임
	 */
	public int GetAniTotFrame(FielderAniTagType type)
	{
		return (int)(tagAniFrame[(int)type * 2 + 1] * tagAniFramePerFixedframe);
	}
	
	/**
   * @brief		현재 애니메이션 인덱스를 리턴
   */
	public float CurrentAni(FielderAniType type)
	{
		return m_currentAni[(int)type];
	}

	public FielderAniType CurrentAniType()
	{
		// Returns the first slot that is not -1; PlayAnim leaves at most one such slot, which
		// belongs to the last type played.
		for (int i = 0; i < m_currentAni.Length; i++)
		{
			if (m_currentAni[i] != -1)
			{
				return (FielderAniType)i;
			}
		}
		return FielderAniType.None;
	}

	public void Pause()
	{
		m_anim.enabled = false;
	}

	public void Resume()
	{
		m_anim.enabled = true;
	}

	#region 캐쳐 AnimationEvent

	public void SetCatchingPos(Vector3 pos) {
		// While TootaManager reports an attack, the catch position parameters are left unchanged.
		if (TootaManager.GetInstance().IsAttack()) {
			return;
		}
		
		m_anim.SetFloat("posX", pos.x);
		m_anim.SetFloat("posY", pos.y);
	}

	public void setCaterAnimation(int index) {
		// Index 0 plays the catcher idle state and 1 the pre-catch state with the catch parameters
		// cleared; any other index only resets the rotation to identity.
		if(index == 0) {
			m_anim.Play(CatcherIdleState);
		}
		else if(index == 1) {
			m_anim.Play(CatcherState);						
			SetCatcher_Catching_reset();
		}
		transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
	}

	public void SetCatcher_Catching() {
		// The parameter is set only while the GameObject is active.
		if(gameObject.activeSelf)
			m_anim.SetBool("bCatcher_catching", true);
	}
	public void SetCatcher_Catching_reset() {
		if(gameObject.activeSelf) {
			m_anim.SetBool("bCatcher_catching", false);
			m_anim.SetFloat("posX", 0);
			m_anim.SetFloat("posY", 0);
		}
	}

	public void CallToIdle(bool _switch) {
		if(m_anim.isInitialized) {
			m_anim.SetBool("bMotionInit", _switch);
		}
	}

	public void CallToCatcherIdle() {
		// Restarts the catcher idle on layer 0 from normalized time 0, even if it is already
		// playing.
		m_anim.Play(m_idleState, 0, 0f);
	}

	float GetAbs(float rValue) {
		return rValue < 0 ? -rValue : rValue;
	}
	float GetNegative(float rValue) {
		return rValue < 0 ? rValue : -rValue;	
	}

	public void SetCatchingController(Vector3 _endPos) {
		
		// Distance beyond the 0.5 cover range, or 0 inside it.
		distanceMoveCharacter = GetAbs(_endPos.x) - distanceCoverRange <= 0 ? 0 : GetAbs(_endPos.x) - distanceCoverRange;
		
		if(distanceMoveCharacter != 0) {
			bCatcherMovePos_Flag = true;

			// Steps are 0.3 units, with the count truncated. Example: endPos.x = -1.2 gives
			// distance 0.7 and 2 steps, and a mitt x of -1.2 + 0.7 = -0.5 with y lowered by 0.05;
			// the distance is then stored as -0.7, and the first move state plays at once.
			catcherMovePos_Count = (int)(distanceMoveCharacter / 0.3f);
			if(_endPos.x < 0) {
				catchingMittPosition = new Vector3(_endPos.x + distanceMoveCharacter, _endPos.y - 0.05f, _endPos.z);
				distanceMoveCharacter = GetNegative(distanceMoveCharacter);
				SetCatchingMovePos(true);
			}

			else {
				catchingMittPosition = new Vector3(_endPos.x - distanceMoveCharacter, _endPos.y - 0.05f, _endPos.z);
				SetCatchingMovePos(false);
			}
		}

		else {
			catchingMittPosition = _endPos;
			// With no steps left, this goes straight to the catching state and the mitt position.
			SetMoveCheck();
		}
	}

	void SetCatchingMovePos(bool _direction) {
		if(_direction) {
			m_anim.Play(CatcherMoveRightState);
		}
			
		else {
			m_anim.Play(CatcherMoveLeftState);
		}
	}

	/// <summary>
	/// 만약 잡아야하는 위치가 스트라이크존에서 약간 떨어져 있다면
	/// 이쪽에서 약간향 움직이도록 계산을 하는 함수
	/// </summary>
	public void SetMoveCheck() {
		// Each call uses one step and moves the distance toward zero. Continuing the -1.2 example,
		// -0.7 becomes -0.4 and then -0.1 over two calls, and the third call plays the catching
		// state and sets the mitt position.
		if(catcherMovePos_Count > 0) {
			if(distanceMoveCharacter < 0) {
				distanceMoveCharacter += 0.3f;
				distanceMoveCharacter = distanceMoveCharacter > 0 ? 0 : distanceMoveCharacter;
				SetCatchingMovePos(true);
			}
			else {
				distanceMoveCharacter -= 0.3f;
				distanceMoveCharacter = distanceMoveCharacter < 0 ? 0 : distanceMoveCharacter;
				SetCatchingMovePos(false);
			}
			catcherMovePos_Count--;
		}
		else {
			bCatcherMovePos_Flag = false;
			setCaterAnimation(1);
			SetCatchingPos(catchingMittPosition);
		}
	}
	#endregion
}
