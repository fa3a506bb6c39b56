/*
 * Plays a home-run replay by moving the main camera through a fixed sequence of angles, counting
 * FixedUpdate steps for each and re-running the hitter's swing at the stored focus point.
 * InitHomerunEffect starts at NONE, which waits one period with no swing or camera move. At the
 * end of each period, UpdateHomerunEffect advances the enum by one and StartHomerunEffect applies
 * the next angle. HitterControl reads the replay flag, camera type and focus point to replay its
 * hit effect. At 20 steps per period, the game camera comes back after 100 fixed steps.
 */
using UnityEngine;

/// <summary>
/// Home-run replay: steps through east, north, west and south camera angles, re-running the swing
/// at each, then ends. IsReplaying tells other classes a replay is running.
/// </summary>
public class IngameEffect : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; GetInstance returns null until this component has awoken, and the last one to
	/// wake replaces any earlier one.
	/// </summary>
	private static IngameEffect m_instance = null;

	private TootaManager m_tootaMgr;

	public bool m_replaying;

	/// <summary>
	/// Set from outside through SetFocusPos; the ball and the swing aim are moved here at every
	/// angle.
	/// </summary>
	private Vector3 _focusPos = Vector3.zero;

	private int m_currentFrame;

	private int m_maxFrame;

	private IngameEffect.HOMERUNEFFECTCAMERA m_cameraType;

	private Vector3 m_effectPosition = Vector3.zero;

	private Vector3 m_effectLookTarget = Vector3.zero;

	private void Awake()
	{
		IngameEffect.m_instance = this;
	}

	public static IngameEffect GetInstance()
	{
		return IngameEffect.m_instance;
	}

	private void Start()
	{
		this.m_tootaMgr = TootaManager.GetInstance();
	}

	private void FixedUpdate()
	{
		this.UpdateHomerunEffect();
	}

	public bool IsReplaying()
	{
		return this.m_replaying;
	}

	public void InitHomerunEffect()
	{
		this.m_replaying = true;
		// PlayReplayAngle does nothing for NONE, so the first period has no swing or camera move.
		this.m_cameraType = IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NONE;
		this.StartHomerunEffect(false);
	}

	/// <summary>
	/// Each angle lasts 20 fixed steps, or 40 with _double. Reaching END gives the game camera angle
	/// back and stops the replay.
	/// </summary>
	private void StartHomerunEffect(bool _double = false)
	{
		this.m_currentFrame = 0;
		this.m_maxFrame = 20;
		if (_double)
		{
			this.m_maxFrame = 40;
		}
		// Must run before PlayReplayAngle, which sets up only the replay angles.
		if (this.m_cameraType >= IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_END)
		{
			this.SetCameraPosition(this.m_cameraType);
			this.EndHomerunEffect();
			return;
		}
		this.PlayReplayAngle();
		// Runs at the start of every period, NONE included.
		this.m_tootaMgr.Set_ShakeScreen();
	}

	private void EndHomerunEffect()
	{
		this.m_replaying = false;
		this.m_currentFrame = 0;
		this.m_maxFrame = 0;
		this.m_cameraType = IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NONE;
	}

	public IngameEffect.HOMERUNEFFECTCAMERA GetCameraType()
	{
		return this.m_cameraType;
	}

	public void SetFocusPos(Vector3 _pos)
	{
		this._focusPos = _pos;
	}

	public Vector3 GetFocusPos()
	{
		return this._focusPos;
	}

	private void PlayReplayAngle()
	{
		if (this.GetCameraType() == IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NONE)
		{
			return;
		}
		// Re-shows the ball at the focus point before the camera and swing are set for this angle.
		this.m_tootaMgr.m_tootaBallTrans.gameObject.SetActive(true);
		this.m_tootaMgr.m_tootaBallTrans.position = this.GetFocusPos();
		this.SetCameraPosition(this.m_cameraType);
		this.m_tootaMgr.m_hitterControl.SetSwingPos(this.GetFocusPos());
		// Forcing bypasses Set_Swing's guard; Set_Swing also clears HitterControl's effect flag,
		// so the hit sound and effect replay at this angle.
		this.m_tootaMgr.m_hitterControl.Set_Swing(true);
	}

	private void SetCameraPosition(IngameEffect.HOMERUNEFFECTCAMERA _type)
	{
		switch (_type)
		{
		case IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_EAST:
			this.m_effectPosition = new Vector3(2.5f, 0.55f, -3f);
			this.m_effectLookTarget = this.m_tootaMgr.m_tootaBallControl.m_StrikeCenterPosition;
			break;
		case IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NORTH:
			this.m_effectPosition = new Vector3(2.5f, 1.5f, 3f);
			this.m_effectLookTarget = this.m_tootaMgr.m_tootaBallControl.m_StrikeCenterPosition;
			break;
		case IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_WEST:
			this.m_effectPosition = new Vector3(-2.5f, 0.55f, 3f);
			this.m_effectLookTarget = this.m_tootaMgr.m_tootaBallControl.m_StrikeCenterPosition;
			break;
		case IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_SOUTH:
			this.m_effectPosition = new Vector3(0f, 0.5f, -4f);
			this.m_effectLookTarget = this.m_tootaMgr.m_tootaBallControl.m_StrikeCenterPosition;
			break;
		default:
			// NONE and END hand the camera back to the game angle chosen by TootaManager.
			this.m_tootaMgr.Set_TootaMainCameraAngle(this.m_tootaMgr.GetTootaCameraAngleType(), false);
			break;
		}
		// Only the four replay angles move and turn the camera, each aimed at the strike center.
		if (_type >= IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_EAST && _type <= IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_SOUTH)
		{
			this.m_tootaMgr.mainCamera_MoveTargetPos(this.m_effectPosition, 1f);
			this.m_tootaMgr.mainCamera_RotateTarget(this.m_effectLookTarget, 1f);
		}
	}

	private void UpdateHomerunEffect()
	{
		if (!this.IsReplaying())
		{
			return;
		}
		this.m_currentFrame++;
		if (this.m_currentFrame >= this.m_maxFrame)
		{
			// The enum order is the replay order; each period ends by stepping to the next value,
			// and END finishes the replay.
			this.m_cameraType++;
			this.StartHomerunEffect(false);
		}
	}

	public enum HOMERUNEFFECTCAMERA
	{
		HOMERUNEFFECTCAMERA_NONE,
		HOMERUNEFFECTCAMERA_EAST,
		HOMERUNEFFECTCAMERA_NORTH,
		HOMERUNEFFECTCAMERA_WEST,
		HOMERUNEFFECTCAMERA_SOUTH,
		HOMERUNEFFECTCAMERA_END
	}
}
