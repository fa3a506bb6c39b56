/*
 * Drives a gauge that rises when points are added and drops when points are spent, animating each
 * change over ten FixedUpdate steps. AddGauge and useGaugePointForMagu both go through
 * SetProgressGauge, which sets a clamped end value and a per-step delta. UpdateProgressGauge then
 * moves the fill, label and markers by that delta and snaps to the end value when the steps run
 * out. InitGauge must run first: it sets the maximum of 200, and until then AddGauge rejects every
 * positive amount.
 */
using UnityEngine;

public class AngerGaugeUI : MonoBehaviour
{
	public GameObject m_skillGaugeFx;

	public GameObject m_skillGaugeBallUI;

	public UILabel m_skillGaugeCurrentLabel;

	public UILabel m_skillGaugeTotalLabel;

	public UISprite m_skillGaugeSprite;

	public GameObject m_powerIcon;

	public bool m_bAngerGaugeProgressActive;

	public int m_angerGauge_MataValue = 200;

	public int m_angerGauge_MaguValue = 70;

	public bool m_angerGauge_bIsAdd;

	public int m_angerGauge_EndofValue;

	public int m_angerGauge_ProgressFrame;

	public int m_angerGauge_ProgressFrameCurrent;

	public float m_angerGauge_ProgressValue;

	public float m_angerGauge_ValueNumber;

	public float m_angerGauge_ValueNumberMax;

	public void InitGauge()
	{
		m_bAngerGaugeProgressActive = false;
		m_angerGauge_ProgressFrame = 0;
		TootaManager.GetInstance().m_bHitTypePower = false;
		TootaManager.GetInstance().m_bPitTypePower = false;
		m_skillGaugeFx.SetActive(false);
		m_skillGaugeBallUI.SetActive(false);
		m_powerIcon.SetActive(false);
		m_skillGaugeSprite.GetComponent<TweenColor>().enabled = false;
		m_angerGauge_ValueNumber = 0f;
		m_angerGauge_ValueNumberMax = 200f;
		m_skillGaugeSprite.fillAmount = 0f;
		m_skillGaugeTotalLabel.text = string.Format("/{0}", (int)m_angerGauge_ValueNumberMax);
		m_skillGaugeCurrentLabel.text = string.Format("{0}", (int)m_angerGauge_ValueNumber);

		// The aspect ratio is capped at 0.7 and divided by 9:16, so a 1080x1920 screen scales by
		// 1.0 and a 3:4 screen (0.75, capped to 0.7) scales by about 1.24.
		var aspect = (float)Screen.width / Screen.height;
		var scale = (aspect > 0.7f ? 0.7f : aspect) / (9f / 16f);
		transform.localScale = new Vector3(scale, scale, 1f);
	}

	public void AddGauge(int addPercent)
	{
		// Rejects negative amounts and any amount above the current maximum.
		if (addPercent < 0 || addPercent > (int)m_angerGauge_ValueNumberMax)
		{
			return;
		}
		// The bonus is truncated to an int: adding 25 with a multiplier of 0.5 gives 25 + 12 = 37.
		SetProgressGauge(addPercent + (int)(addPercent * ClientData.GetGauge()));

		if (m_angerGauge_EndofValue > 30)
		{
			m_skillGaugeFx.SetActive(true);
			m_skillGaugeBallUI.SetActive(true);
		}
		else
		{
			m_skillGaugeFx.SetActive(false);
			m_skillGaugeBallUI.SetActive(false);
		}

		if (MataAbleChecker())
		{
			m_powerIcon.SetActive(true);
			m_skillGaugeSprite.GetComponent<TweenColor>().enabled = true;
		}
		else
		{
			m_powerIcon.SetActive(false);
			m_skillGaugeSprite.GetComponent<TweenColor>().enabled = false;
		}
	}

	/// <summary>
	/// Spends a halved cost applied twice: 100 x 2 = 200 while attacking, or 35 x 2 = 70 when
	/// defending without AI play. With AI play on defence, nothing is spent. The step delta is not
	/// doubled (-10 or -3.5), so the animation covers only half the drop, and the final snap in
	/// UpdateProgressGauge lands the rest.
	/// </summary>
	public void useGaugePointForMagu()
	{
		if (TootaManager.GetInstance().IsAttack())
		{
			SetProgressGauge(-(m_angerGauge_MataValue / 2), 2);
		}
		else if (!TootaManager.GetInstance().IsAttack() && !TootaManager.GetInstance().m_aIPlay)
		{
			SetProgressGauge(-(m_angerGauge_MaguValue / 2), 2);
		}

		if (m_angerGauge_EndofValue > 30)
		{
			m_skillGaugeFx.SetActive(true);
			m_skillGaugeBallUI.SetActive(true);
		}
		else
		{
			m_skillGaugeFx.SetActive(false);
			m_skillGaugeBallUI.SetActive(false);
		}
	}

	/// <summary>
	/// The direction flag follows the sign, so a change of zero counts as a decrease.
	/// </summary>
	public void SetProgressGauge(int _toValue, int _double = 1)
	{
		if (_toValue > 0)
		{
			m_angerGauge_bIsAdd = true;
		}
		else
		{
			m_angerGauge_bIsAdd = false;
		}

		// A change still animating counts in full: the new end value builds on its end value.
		var from = m_bAngerGaugeProgressActive ? m_angerGauge_EndofValue : (int)m_angerGauge_ValueNumber;
		m_bAngerGaugeProgressActive = true;
		m_angerGauge_EndofValue = from + (_toValue * _double);
		if (m_angerGauge_EndofValue > (int)m_angerGauge_ValueNumberMax)
		{
			m_angerGauge_EndofValue = (int)m_angerGauge_ValueNumberMax;
		}
		else if (m_angerGauge_EndofValue < 0)
		{
			m_angerGauge_EndofValue = 0;
		}
		m_angerGauge_ProgressFrame = 10;
		m_angerGauge_ProgressValue = (float)_toValue / m_angerGauge_ProgressFrame;
		m_angerGauge_ProgressFrameCurrent = 0;
	}

	public void UpdateProgressGauge()
	{
		if (!m_bAngerGaugeProgressActive)
		{
			return;
		}
		if (m_angerGauge_ProgressFrameCurrent < m_angerGauge_ProgressFrame)
		{
			// Fill moves by 0.005 of each step, so ten steps add change/200 of the bar, matching
			// the 200-point maximum: +40 points fills 0.2.
			if (m_angerGauge_bIsAdd)
			{
				// +방향
				m_skillGaugeSprite.fillAmount += 0.005f * m_angerGauge_ProgressValue;
				m_angerGauge_ValueNumber += m_angerGauge_ProgressValue;
				// Only when not attacking: at 70 points or more, each step calls
				// ActiveGaugeForMagu and sets the next pitch type, and below 70 each step clears
				// it.
				if(TootaManager.GetInstance().IsAttack())
				{
				}
				else
				{
					// 수비 매구 보여주는 로직
					if (m_angerGauge_ValueNumber >= m_angerGauge_MaguValue)
					{
						TootaManager.GetInstance().m_tootaUIMgr.ActiveGaugeForMagu();
						TootaManager.GetInstance().m_tootaUIMgr.m_dragePit.SetNextPitchType(true);
					}
					else
					{
						TootaManager.GetInstance().m_tootaUIMgr.m_dragePit.SetNextPitchType(false);
					}


				}

				if (m_skillGaugeSprite.fillAmount > 1f)
				{
					m_skillGaugeSprite.fillAmount = 1f;
				}
				if (m_angerGauge_ValueNumber > (int)m_angerGauge_ValueNumberMax)
				{
					m_angerGauge_ValueNumber = (int)m_angerGauge_ValueNumberMax;
				}
				m_skillGaugeCurrentLabel.text = string.Format("{0}", (int)m_angerGauge_ValueNumber);
			}
			else
			{
				// -방향
				m_skillGaugeSprite.fillAmount += 0.01f * m_angerGauge_ProgressValue;
				// Fill moves by 0.01 of each step, twice the rate of an increase, so a doubled
				// spend of 35 (step -3.5) lowers fill by 0.35, which is 70 of 200 points, while
				// the value drops only 35 before the snap.
				m_angerGauge_ValueNumber += m_angerGauge_ProgressValue;
				if (m_skillGaugeSprite.fillAmount < 0f)
				{
					m_skillGaugeSprite.fillAmount = 0f;
				}
				if (m_angerGauge_ValueNumber < 0f)
				{
					m_angerGauge_ValueNumber = 0f;
				}
				m_skillGaugeCurrentLabel.text = string.Format("{0}", (int)m_angerGauge_ValueNumber);
			}
			var percent = Common.GetPercent(m_skillGaugeSprite.fillAmount, 1f);
			var posx = Common.GetPercentage(percent, m_skillGaugeSprite.width);
			m_skillGaugeFx.transform.localPosition = new Vector3(posx, 0f, -1f);
			m_skillGaugeBallUI.transform.localPosition = new Vector3(posx, 0f, 0f);
			m_angerGauge_ProgressFrameCurrent++;
		}
		else
		{
			// Final snap, run on the call after the tenth step; dividing by the float maximum
			// gives the fill directly, e.g. 150 / 200 = 0.75.
			m_bAngerGaugeProgressActive = false;
			m_angerGauge_ValueNumber = m_angerGauge_EndofValue;
			m_skillGaugeSprite.fillAmount = m_angerGauge_EndofValue / m_angerGauge_ValueNumberMax;
			m_skillGaugeCurrentLabel.text = string.Format("{0}", (int)m_angerGauge_ValueNumber);
		}
	}

	public bool MataAbleChecker()
	{
		if (m_angerGauge_ValueNumber >= m_angerGauge_MataValue)
		{
			return true;
		}
		return false;
	}

	public bool MaguAbleChecker()
	{
		if (m_angerGauge_ValueNumber >= m_angerGauge_MaguValue)
		{
			return true;
		}
		return false;
	}

	private void FixedUpdate()
	{
		UpdateProgressGauge();
	}
}
