/*
 * Drives a runner's Animator with one animation type active at a time. PlayAnim writes the type's
 * blend parameter when its value changes, starts the state named after the type when switching
 * types, and records the value in currentAni. The query methods read that record together with
 * layer 0's normalized time. FixedUpdate counts ticks since the last switch, and since SetLookAt
 * while a look-at target is set.
 */
using UnityEngine;

public class RunnerAniManager : MonoBehaviour {

	public	int m_aniFrame;

	public Animator m_anim;
	public int m_lookAtFrame;
	float m_lookAtWeight;
	bool m_bLookAt;
	Transform m_lookAtTarget;

	public void PlayAnim(RunnerAniType type,float ani)
	{
        if (m_anim.isInitialized)
        {
            if (currentAni[(int)type] != ani)
            {
                // Sliding and Sliding_After share the SlidingType parameter.
                switch (type)
                {
                    case RunnerAniType.Run:
                        m_anim.SetFloat("RunSpeed", ani);
                        break;
                    case RunnerAniType.Walk:
                        m_anim.SetFloat("WalkType", ani);
                        break;
                    case RunnerAniType.WarmUp:
                        m_anim.SetFloat("WarmUpType", ani);
                        break;
                    case RunnerAniType.Sliding:
                        m_anim.SetFloat("SlidingType", ani);
                        break;
                    case RunnerAniType.Sliding_After:
                        m_anim.SetFloat("SlidingType", ani);
                        break;
                    case RunnerAniType.TurnToRun:
                        m_anim.SetFloat("TurnSpeed", ani);
                        break;
                }
            }
            if (currentAni[(int)type] == -1)
            {
                // The Animator needs a state named exactly like the RunnerAniType value, for
                // example Run or TurnToRun.
                m_anim.Play(type.ToString());
                m_aniFrame = 0;
            }

            // Recorded only once played, so a call before the Animator is ready is tried again.
            for (int i = 0; i < currentAni.Length; ++i)
            {
                currentAni[i] = -1;
            }

            // Afterwards at most one slot is not -1. Passing -1 as ani leaves the type reading as
            // not playing.
            currentAni[(int)type] = ani;
        }
	}

	/// <summary>
	/// One slot per RunnerAniType value; -1 marks "not playing".
	/// </summary>
	float[] currentAni = new float[(int)RunnerAniType.Max];
	void Awake()
	{
		// Replaces any Animator assigned in the Inspector with the one on this GameObject.
		m_anim = GetComponent<Animator>();
		for (int i = 0; i < currentAni.Length; ++i)
		{
			currentAni[i] = -1;
		}
	}

	public void SetParameter(string parm, float value)
	{
		m_anim.SetFloat(parm, value);
	}
	public void SetParameter(string parm, bool value)
	{
		m_anim.SetBool(parm, value);
	}

	public void SetLookAt(bool bLookAt, Transform target = null)
	{
		m_lookAtFrame = 0;
		m_bLookAt = bLookAt;
		m_lookAtTarget = target;
	}

	public void SetAnimSpeed() {
		// The speed is Common.t divided by 0.02, so a value of 0.04 gives double speed.
		SetAnimSpeed (Common.t / 0.02f);
	}

	public void SetAnimSpeed(float speed)
	{
		m_anim.speed = speed;
	}

	public float CurrentAni(RunnerAniType type)
	{
		return currentAni[(int)type];
	}
	public RunnerAniType CurrentAniType()
	{
		// Returns the single recorded type, or None before anything has played.
		for (int i = 0; i < currentAni.Length; ++i)
		{
			if (currentAni[i] != -1)
			{
				return (RunnerAniType)i;
			}
		}
		return RunnerAniType.None;
	}

	public bool IsPlayingAni(RunnerAniType type)
	{
		if (currentAni[(int)type] != -1)
		{
			// A normalizedTime below 1 means the first pass through layer 0's current state has
			// not finished.
			if( m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsAniEnd(RunnerAniType type)
	{
		if (currentAni[(int)type] != -1)
		{
			if( m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
			{
				return true;
			}
		}
		return false;
	}

	public void Pause()
	{
		m_anim.enabled = false;
	}

	public void Resume()
	{
		m_anim.enabled = true;
	}

	void FixedUpdate()
	{
		++m_aniFrame;
		
		if (m_bLookAt && m_lookAtTarget != null)
		{
			++m_lookAtFrame;
		}

	}
}
