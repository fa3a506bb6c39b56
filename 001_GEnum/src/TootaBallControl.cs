using UnityEngine;

/// <summary>
/// The pitched ball: flies in a straight line from the release point to m_endPosition at its pitch
/// type's speed, then hands the contact check to TootaManager.
/// </summary>
public class TootaBallControl : MonoBehaviour
{
	// km/h of the pitch types 0 to 4; the power pitch is a fifth faster.
	static readonly float[]	m_ballSpeed			= { 145f, 135f, 125f, 115f, 105f };
	const float				POWER_SPEED_RATE	= 1.2f;

	// The swing clip starts at 10% (HitterControl.Set_Swing) and moves 1% per fixed step.
	const float				BAT_START_FRAME		= 0.1f;
	const float				BAT_FRAME_RATE		= 0.01f;

	public Vector3			m_endPosition;
	public Vector3			m_StrikeCenterPosition;
	public bool				m_hitFlag;
	public bool				m_bHittingBall;
	public int				m_batFrame;

	Vector3					m_startPosition;
	float					m_flightTime;
	float					m_passedTime;
	bool					m_bFlying;
	GameObject				m_ballEffect;

	void Awake()
	{
		m_startPosition = transform.position;
	}

	void FixedUpdate()
	{
		if (!m_bFlying)
		{
			return;
		}
		m_passedTime += Time.fixedDeltaTime;
		float r = m_passedTime / m_flightTime;
		transform.position = Vector3.Lerp(m_startPosition, m_endPosition, r);
		if (r >= 1f)
		{
			m_bFlying = false;
			TootaManager.GetInstance().CheckHitting();
		}
	}

	/// <summary>
	/// Stops the flight and puts the ball back at the release point; true also hides it.
	/// </summary>
	public void InitBall(bool _bHide)
	{
		m_bFlying = false;
		m_bHittingBall = false;
		Common.Delete(m_ballEffect);
		m_ballEffect = null;
		transform.position = m_startPosition;
		if (_bHide)
		{
			gameObject.SetActive(false);
		}
	}

	public void InitStrikeZonePos()
	{
		m_StrikeCenterPosition = TootaManager.GetInstance().m_strikeZoneObject.transform.position;
		m_endPosition = m_StrikeCenterPosition;
	}

	/// <summary>
	/// A hand-controlled pitcher releases the ball from the pitching hand.
	/// </summary>
	public void ModifyStartPosition()
	{
		m_startPosition = TootaManager.GetInstance().m_pitcherControl.m_pitchingHandObject.transform.position;
		transform.position = m_startPosition;
	}

	public void SetBallTween(short _type)
	{
		float speed = m_ballSpeed[_type] / 3.6f;
		if (TootaManager.GetInstance().m_bPitTypePower)
		{
			speed *= POWER_SPEED_RATE;
		}
		transform.position = m_startPosition;
		m_flightTime = Vector3.Distance(m_startPosition, m_endPosition) / speed;
		m_passedTime = 0f;
		m_bHittingBall = false;
		m_bFlying = true;
	}

	public float GetRemainTime()
	{
		return m_bFlying ? m_flightTime - m_passedTime : 0f;
	}

	public void MakeBallEffect()
	{
		m_ballEffect = Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect("InGame/Effect_Character/fxp_magu_ball_01"), transform.position, Quaternion.identity);
		m_ballEffect.transform.parent = transform;
	}

	/// <summary>
	/// Normalized time of the swing clip at which the bat met the ball.
	/// </summary>
	public float GetBatFrame()
	{
		return BAT_START_FRAME + m_batFrame * BAT_FRAME_RATE;
	}
}
