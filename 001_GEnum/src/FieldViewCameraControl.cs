/*
 * Moves and aims a fielding-view camera that follows a target Transform through several view
 * modes. The two hit-ball setup methods set a starting pose, height and field of view from the hit
 * ball's arc, then pick a mode through CameraSetting. CameraUpdate then advances that mode once
 * per tick: from FixedUpdate at normal time scale, and from LateUpdate when time is slowed. Every
 * move and turn goes through SetCameraPosition and SetCameraRotation, which keep m_cameraPos and
 * m_cameraRotation as the stored pose that all lerps start from. Start must have cached the
 * transform before any of these run.
 */
using UnityEngine;

public class FieldViewCameraControl : MonoBehaviour
{
	public enum VIEW_TYPE
	{
		DEFENSE,
		DEFENSE2,
		DEFENSE3,
		FIELDER,
		MOVETARGET,
		MOVETARGET_HOMERUN,
		EFFECT_ROTATETARGET,
		EFFECT_ZOOMTARGET,
		EFFECT_FIXED
	};

	/// <summary>
	/// Cached in Start; SetCameraPosition and SetCameraRotation write through it, so calling them
	/// earlier fails.
	/// </summary>
	Transform m_trans;

	const int DEFAULT_CAMERADIS = 35;
	const float MIN_CAMERA_Z = -30.0f;
	const float DEFAULT_NEAR = 5.0f;

	float m_orbitStartAngle;
	float m_cameraActionTime;

	/// <summary>
	/// Orbit and follow radius; both hit-ball setups set it to DEFAULT_CAMERADIS, and it stays zero
	/// until one of them runs.
	/// </summary>
	float m_cameraDis;
	/// <summary>
	/// Camera height, derived from the ball's arc peak in the hit-ball setups and kept between
	/// m_cameraMinH and m_cameraMaxH.
	/// </summary>
	float m_cameraH;
	float m_cameraX = 0.6f;
	float m_cameraMinH = 10f;
	float m_cameraMaxH = 35;

	// 카메라 기본 포지션
	Vector3 m_cameraPos = new Vector3(0, 12, -30);
	/// <summary>
	/// Stored Euler angles that rotation lerps start from; SetCameraRotation keeps y in the
	/// -180..180 range.
	/// </summary>
	Vector3 m_cameraRotation = new Vector3(15, 0, 0);

	/// <summary>
	/// Public, and overwritten by the hit-ball setups (26 or 55), so a later SetTarget call without
	/// a fov gets the last value set.
	/// </summary>
	public int DEFAULT_FOV = 45;
	public VIEW_TYPE m_viewType;
	Transform m_targetTransform;
	Vector3 m_lookAtVector = Vector3.zero;
	/// <summary>
	/// Field of view that CameraUpdate eases toward, closing 5% of the gap per tick.
	/// </summary>
	public float m_targetFov = 0;
	// Use this for initialization
	void Start()
	{
		m_trans = transform;
	}



	/**
	 * @brief 카메라 설정 :: Public
	 * @param pos 위치
	 * @param rot 회전값
	 */
	public void SetCamera(Vector3 pos, Vector3 rot, float fov)
	{
		// 포지팅,
		SetCameraPosition(pos);
		SetCameraRotation(rot);
		transform.GetComponent<Camera>().fieldOfView = fov;
	}

	public void CameraRotate(float x, float y, float z, float lerp)
	{
		CameraRotate(new Vector3(x, y, z), lerp);
	}

	public void CameraRotate(Vector3 target, float lerp)
	{
		RotateTarget(target, lerp);
	}

	public void RotateTarget(Vector3 target, float lerp)
	{
		// Pitch comes from the horizontal distance and the height difference, and yaw from the XZ
		// offset; both go through Common.Angle and are negated to match the Euler sign convention.
		float distanceXZ = Common.Distance(new Vector2(target.x, target.z), new Vector2(m_cameraPos.x, m_cameraPos.z));

		float pitch = Common.Angle(distanceXZ, (target.y - m_cameraPos.y)) * -1.0f;
		float yaw = Common.Angle(target.x - m_cameraPos.x, target.z - m_cameraPos.z) * -1.0f + 90.0f;

		// Unwraps yaw so the lerp takes the short way. With current y at 170 and a target of -170
		// the gap is 340, so yaw becomes 190 and the camera turns 20 degrees instead of 340;
		// SetCameraRotation later wraps 190 back to -170.
		if(Mathf.Abs(yaw - m_cameraRotation.y) > 180)
		{
			if(yaw < 0)
			{
				yaw += 360;
			}
			else if(yaw > 0)
			{
				yaw -= 360;
			}
		}

		SetCameraRotation(Vector3.Lerp(m_cameraRotation, new Vector3(pitch, yaw, 0), lerp));
	}

	public void RotateTarget(float x, float y, float z, float lerp)
	{
		RotateTarget(new Vector3(x, y, z), lerp);
	}

	public void MoveTargetPos(Vector3 target, float lerp)
	{
		// A lerp factor of 1 jumps straight to the target; a smaller factor covers that fraction
		// of the remaining gap per call, so repeated calls ease in.
		SetCameraPosition(Vector3.Lerp(m_cameraPos, target, lerp));
	}

	public void MoveTargetPos(float x, float y, float z, float lerp)
	{
		SetCameraPosition(Vector3.Lerp(m_cameraPos, new Vector3(x, y, z), lerp));
	}

	public void MoveTargetPos2(float x, float y, float z, float maxDistanceDelta)
	{
		// Unlike MoveTargetPos, this moves at most maxDistanceDelta units per call, giving a
		// constant speed.
		SetCameraPosition(Vector3.MoveTowards(m_cameraPos, new Vector3(x, y, z), maxDistanceDelta));
	}

	public void SetCameraPosition(Vector3 pos)
	{
		m_cameraPos = pos;
		m_trans.position = m_cameraPos;
	}

	public void SetCameraRotation(Vector3 rotation)
	{
		// Wraps yaw into -180..180 with a single adjustment, so 190 becomes -170; values beyond
		// ±540 stay out of range.
		if(rotation.y > 180.0f)
		{
			rotation.y -= 360.0f;
		}
		if(rotation.y < -180.0f)
		{
			rotation.y += 360.0f;
		}
		m_cameraRotation = rotation;

		m_trans.localRotation = Quaternion.Euler(m_cameraRotation);
	}

	public void SetTarget(Transform target, Vector3 addVector, float fov = -1)
	{
		m_targetTransform = target;
		m_lookAtVector = addVector;
		// -1 marks that no fov was given, which selects DEFAULT_FOV.
		if(fov != -1)
		{
			m_targetFov = fov;
		}
		else
		{
			m_targetFov = DEFAULT_FOV;
		}
	}

	public void HitBallCameraSetting(Transform target, bool bZoomAni = true)
	{
		m_targetTransform = target;
		m_lookAtVector = Vector3.zero;

		m_cameraDis = DEFAULT_CAMERADIS;
		Ball ball = DefenceManager.GetInstance().m_hittingBall;
		// The arc peak is capped at m_cameraMaxH, passed through Common.Sin, then scaled into the
		// height band; if Common.Sin returned 0.5, the height would be 10 + 0.5 * 25 = 22.5.
		float mh = Common.GetArcMaxHeight(ball.m_startHitV, ball.m_startHitAngleY, Ball.GRAVITY);
		mh = Common.Sin(mh > m_cameraMaxH ? m_cameraMaxH : mh);
		m_cameraH = m_cameraMinH + mh * (m_cameraMaxH - m_cameraMinH);

		transform.GetComponent<Camera>().nearClipPlane = 0.1f;
		// Overwriting the public default also changes what SetTarget falls back to.
		DEFAULT_FOV = 26;
		m_targetFov = DEFAULT_FOV;
		transform.GetComponent<Camera>().fieldOfView = m_targetFov;

		// Starts from a fixed low pose and snaps (lerp factor 1) to aim at a fixed point.
		Vector3 lookAtPoint = new Vector3(0, 0.4f, 18);
		SetCameraPosition(new Vector3(0, 1.45f, -5.6f));
		CameraRotate(lookAtPoint, 1);
		// Normal and Challenge modes follow the ball with DEFENSE; any other mode uses DEFENSE3,
		// which only turns the camera.
		if(PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Normal || PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Challenge)
		{
			CameraSetting(VIEW_TYPE.DEFENSE);
		}
		else
		{
			CameraSetting(VIEW_TYPE.DEFENSE3);
		}
	}

	public void HitBallCameraSetting_AI(Transform target)
	{
		m_targetTransform = target;
		m_lookAtVector = Vector3.zero;

		m_cameraDis = DEFAULT_CAMERADIS;
		Ball ball = DefenceManager.GetInstance().m_hittingBall;
		float mh = Common.GetArcMaxHeight(ball.m_startHitV, ball.m_startHitAngleY, Ball.GRAVITY);
		mh = Common.Sin(mh > m_cameraMaxH ? m_cameraMaxH : mh);
		m_cameraH = m_cameraMinH + mh * (m_cameraMaxH - m_cameraMinH);

		// Unlike the player setup, this does not apply the fov directly: CameraUpdate eases toward
		// 55, starting from the main camera's position.
		transform.GetComponent<Camera>().nearClipPlane = DEFAULT_NEAR;
		DEFAULT_FOV = 55;
		m_targetFov = DEFAULT_FOV;

		SetCameraPosition(Camera.main.transform.position);

		if(PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Normal || PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Challenge)
		{
			CameraSetting(VIEW_TYPE.DEFENSE);
		}
		else
		{
			CameraSetting(VIEW_TYPE.DEFENSE3);
		}
	}

	public void CameraSetting(VIEW_TYPE viewType)
	{
		// Resetting the action clock restarts timed modes such as the orbit, which switches to
		// DEFENSE2 once the clock passes 2.3.
		m_cameraActionTime = 0;
		m_viewType = viewType;
		if(viewType == VIEW_TYPE.EFFECT_ROTATETARGET)
		{
			// The orbit needs m_targetTransform set. Its start angle is measured from the target
			// to the current camera position, so the orbit begins where the camera already is.
			TimeScaleManager.SetTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA);
			TimeScaleManager.SetTimeScaleValue(TimeScaleManager.SCALETYPE.DEFENCECAMERA, 0);
			m_orbitStartAngle = Common.Angle(m_cameraPos.x - m_targetTransform.position.x, m_cameraPos.z - m_targetTransform.position.z);
		}
		else
		{

			// Every other mode ends the DEFENCECAMERA time-scale type that the orbit started.
			TimeScaleManager.EndTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA);
		}
	}

	public void CameraUpdate()
	{
		// With no target there is nothing to follow, and the action clock also stops advancing.
		if(m_targetTransform == null)
		{
			return;
		}

		transform.GetComponent<Camera>().fieldOfView = Mathf.Lerp(transform.GetComponent<Camera>().fieldOfView, m_targetFov, 0.05f);
		Vector3 center;
		Vector3 camera;
		Vector3 set;
		if(m_viewType == VIEW_TYPE.EFFECT_ROTATETARGET)
		{
			// The orbit angle grows 80 per unit of action time and stops at 180, a half circle. At
			// game speed 1 the clock gains 0.02 per tick, so the half turn ends near tick 113, and
			// the mode hands over to DEFENSE2 around tick 116.
			float rotate = m_cameraActionTime * 80;
			if(rotate >= 180)
			{
				rotate = 180;
			}
			float x = m_targetTransform.position.x + Common.Cos(m_orbitStartAngle + rotate) * m_cameraDis;
			float z = m_targetTransform.position.z + Common.Sin(m_orbitStartAngle + rotate) * m_cameraDis;
			set = new Vector3(x, m_cameraH, z);
			MoveTargetPos(set, 1);
			CameraRotate(m_targetTransform.position, 1);
			if(m_cameraActionTime > 2.3f)
			{
				CameraSetting(VIEW_TYPE.DEFENSE2);
			}
		}
		else if(m_viewType == VIEW_TYPE.DEFENSE2)
		{
			center = new Vector3(m_targetTransform.position.x, m_cameraH, m_targetTransform.position.z);
			camera = new Vector3(m_cameraPos.x, m_cameraH, m_cameraPos.z);
			// Keeps the camera's current bearing from the target but pulls it onto a circle of
			// radius m_cameraDis at height m_cameraH, with z not below MIN_CAMERA_Z.
			set = center + (camera - center).normalized * m_cameraDis;
			set.z = set.z < MIN_CAMERA_Z ? MIN_CAMERA_Z : set.z;
			MoveTargetPos(set, 0.1f);
			CameraRotate(m_targetTransform.position, 0.1f);
		}
		else if(m_viewType == VIEW_TYPE.DEFENSE)
		{
			Vector3 lookAt = new Vector3(m_targetTransform.position.x, m_targetTransform.position.y + 2, m_targetTransform.position.z);
			CameraRotate(lookAt, 0.1f);
			// The position follows a scaled copy of the target: a target at (10, 0, 20) gives (3,
			// 4.45, 10.4), approached at 10% of the gap per tick.
			MoveTargetPos(m_targetTransform.position.x * 0.3f, 1.45f + m_targetTransform.position.z * 0.15f, -5.6f + m_targetTransform.position.z * 0.8f, 0.1f); //낮게
			// The field of view climbs 1 per tick up to 45 and is applied directly, overriding the
			// lerp at the top of the method.
			if(m_targetFov < 45)
			{
				m_targetFov ++;
			}
			else
			{
				m_targetFov = 45;
			}
			transform.GetComponent<Camera>().fieldOfView = m_targetFov;
		}
		else if(m_viewType == VIEW_TYPE.DEFENSE3)
		{
			// Only turns the camera, toward a point that tracks 30% of the target's x; the
			// position is left unchanged.
			Vector3 lookAt = new Vector3(m_targetTransform.position.x * 0.3f, 0.4f, 18);
			lookAt.z = lookAt.z < 18 ? MIN_CAMERA_Z : lookAt.z;
			CameraRotate(lookAt, 0.05f);
		}
		else if(m_viewType == VIEW_TYPE.EFFECT_ZOOMTARGET)
		{
			// Places the camera at half height and half distance along the line from the target
			// toward a point at z = -m_cameraDis whose x is scaled by m_cameraX, easing 5% per
			// tick.
			center = new Vector3(m_targetTransform.position.x, m_cameraH * 0.5f, m_targetTransform.position.z);
			camera = new Vector3(m_targetTransform.position.x * m_cameraX, m_cameraH * 0.5f, -m_cameraDis);
			set = center + (camera - center).normalized * m_cameraDis * 0.5f;
			set.z = set.z < MIN_CAMERA_Z ? MIN_CAMERA_Z : set.z;
			MoveTargetPos(set, 0.05f);
			CameraRotate(m_targetTransform.position, 0.05f);
		}
		else if(m_viewType == VIEW_TYPE.EFFECT_FIXED)
		{
			// Re-applies the stored position, so only the aim changes.
			SetCameraPosition(m_cameraPos);
			CameraRotate(m_targetTransform.position, 0.1f);
		}
		// The clock counts in steps of 0.02 scaled by the game speed, whichever callback drives
		// it.
		m_cameraActionTime += 0.02f * TimeScaleManager.GetGameSpeed();
	}

	void LateUpdate()
	{
		// Only one of LateUpdate and FixedUpdate drives CameraUpdate: once per rendered frame
		// while time is slowed below 1, otherwise once per physics step, since fixed steps become
		// sparse at a low time scale.
		if(Time.timeScale < 1.0f)
		{
			CameraUpdate();
		}
	}

	void FixedUpdate()
	{
		if(Time.timeScale >= 1.0f)
		{
			CameraUpdate();
		}
	}

	
}
