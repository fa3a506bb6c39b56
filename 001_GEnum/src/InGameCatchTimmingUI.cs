/*
 * Runs a one-shot timing test: a ring shrinks and grows, and its size at the moment of the tap is
 * graded against target circles. Set randomizes the targets and starts the steps TouchDelay,
 * Touch, ResultView and End. Update advances the steps on unscaled time, and OnTouchScreen grades
 * a tap. At End the result goes to onResult and the object deactivates itself.
 */
using UnityEngine;

public class InGameCatchTimmingUI : MonoBehaviour {
	public UISprite m_outside;
	public GameObject m_resultText;
	public GameObject m_TouchText;
	public GameObject m_TimeOutText;
	public Transform m_perfectCir;
	public Transform m_goodCir;
    public Transform m_failCir;
	float m_touchDelayTime = 0.5f;
	float m_timeOut = 4;
	float m_perfectSize = 0.3f;
	float m_goodSize = 0.45f;
    float m_failSize = 0.2f;
	Step m_step;
	public enum Result { Good, Perfect, Bad, TimeOver};
	Result m_result;
	float m_time;
	float m_size;
	float m_dir;

	public OnResult onResult;
	public delegate void OnResult(Result result);

	void Start () {
	}

	public void Set()
	{
        // With m_failSize at 0.2, the perfect bound lands between 0.3 and 0.4, and the good bound
        // lands 0.1 to 0.3 above it. The bands therefore always nest as fail < perfect < good.
        m_perfectSize = Random.Range(m_failSize + 0.1f, m_failSize + 0.2f);
        m_goodSize = Random.Range(m_perfectSize + 0.1f, m_perfectSize + 0.3f);

		gameObject.SetActive(true);
		m_size = 1f;
		m_dir = 0.03f;
		SetStep(Step.TouchDelay);
	}
	
	void SetStep(Step step){
		m_time = 0f;
		switch(step){
		case Step.TouchDelay:
			m_perfectCir.localScale = new Vector3(m_perfectSize, m_perfectSize,1f);
			m_goodCir.localScale = new Vector3(m_goodSize, m_goodSize, 1f);
            m_failCir.localScale = new Vector3(m_failSize, m_failSize, 1f);
			m_TouchText.SetActive(true);
			m_TimeOutText.SetActive(true);
			m_TimeOutText.GetComponent<UILabel>().text = FloatAddDotZero(m_timeOut);
			break;
		case Step.ResultView:
			m_TouchText.SetActive(false);
			m_TimeOutText.SetActive(false);
			m_resultText.SetActive(true);
			UILabel label = m_resultText.GetComponent<UILabel>();
			if (m_result == Result.Bad || m_result == Result.TimeOver)
			{
				label.text = m_result.ToString() + "...";
				label.color = Color.red;
			}else if (m_result == Result.Good)
			{
				label.text = "Good~";
				label.color = Color.yellow;
			}else if (m_result == Result.Perfect)
			{
				label.text = "Perfect!!";
				label.color = Color.blue;
			}
			break;
		case Step.End:
			m_TouchText.SetActive(false);
			m_resultText.SetActive(false);
			m_TimeOutText.SetActive(false);
			if (onResult != null)
			{
				onResult(m_result);
			}
			break;
		}
		m_step = step;
	}

	public void OnTouchScreen()
	{
		if (m_step == Step.Touch)
		{
            // Perfect covers sizes from m_failSize to m_perfectSize inclusive, Good covers the
            // range above that up to m_goodSize, and anything else is Bad. For example, with
            // bounds 0.35 and 0.55, a size of 0.4 is Good and 0.15 is Bad.
            if (m_size <= m_perfectSize && m_size >= m_failSize)
            {
                m_result = Result.Perfect;
            }
            else if (m_size <= m_goodSize && m_size > m_perfectSize)
            {
                m_result = Result.Good;
            }
            else
            {
                m_result = Result.Bad;
            }
			SetStep(Step.ResultView);
		}
	}

	void Update () {
		if (m_step == Step.Touch || m_step == Step.TouchDelay)
		{
			// SetStep zeroes m_time, so the 4-second limit counts from the start of the Touch
			// step, after the 0.5-second delay. The countdown label shows the same remaining time.
			if (m_time > m_timeOut)
			{
				m_result = Result.TimeOver;
				SetStep(Step.ResultView);
			}

			m_outside.transform.localScale	= new Vector3(m_size, m_size,1f);

			// The ring moves by 0.03 per frame, not per second, and reverses direction once it
			// passes 1 or drops below 0.1.
			m_size += m_dir;
			
			if (m_size > 1f)
			{
				m_dir *= -1;
			}
			else if(m_size < 0.1f)
			{
				m_dir *= -1;
			}

			if (m_step == Step.Touch)
			{
				m_TimeOutText.GetComponent<UILabel>().text = FloatAddDotZero(m_timeOut - m_time);
			}
			else if(m_time > m_touchDelayTime)
			{
				SetStep(Step.Touch);
			}
		}else if(m_step == Step.ResultView){
			if (m_time > 1)
			{
				SetStep(Step.End);
				gameObject.SetActive(false);
			}
		}
		// Unscaled time keeps the delay, countdown and result display running even while
		// Time.timeScale is 0.
		m_time += Time.unscaledDeltaTime;
	}
	private enum Step {
		TouchDelay,
		Touch,
		ResultView,
		End,
		None
	}

	string FloatAddDotZero(float value)
	{
		string formatted = Common.Floor(value, 1).ToString();
		string[] parts = formatted.Split('.');
		if (parts.Length < 2)
		{
			formatted = formatted + ".0";
		}
		return formatted;
	}
}
