/*
 * Redraws the inning scoreboard each time the object is enabled. It marks the batting side, sets
 * the logos and names from m_myHomeAway, fills the columns for innings 7 to 9 from
 * GameManager.m_score with a totals column at index 3, and replays the slide-in tween.
 */
using UnityEngine;

public class ScoreboardUI : MonoBehaviour {

    public UILabel[] m_AwayScore;
    public UILabel[] m_HomeScore;

    public UISprite m_AwayLogo;
    public UISprite m_HomeLogo;

    public GameObject m_AwayAttackOn;
    public GameObject m_HomeAttackOn;

    public TweenPosition m_tween;

    public UILabel m_awayTeamName;
    public UILabel m_homeTeamName;

	// Use this for initialization
	void Start () {
	}
	
    void OnEnable()
    {
        Setting();
    }

    private void Setting()
    {

        // The highlights and name colours change only when both highlight objects are assigned;
        // the batting side gets the yellow label.
        if (m_AwayAttackOn != null && m_HomeAttackOn != null)
        {
            // The highlighted team is the one at bat; AWAY bats when the rotation count is even.
            if (GameManager.GetInstance().GetHomeAwayAttack() == GEnum.HOMEAWAY.AWAY)
            {
                m_AwayAttackOn.SetActive(true);
                m_HomeAttackOn.SetActive(false);
                m_homeTeamName.color = new Color32(255, 255, 255, 255);
                m_homeTeamName.effectColor = new Color32(16, 1, 0, 255);
                m_awayTeamName.color = new Color32(252, 240, 72, 255);
                m_awayTeamName.effectColor = new Color32(96, 22, 5, 255);
            }
            else
            {
                m_AwayAttackOn.SetActive(false);
                m_HomeAttackOn.SetActive(true);
                m_homeTeamName.color = new Color32(252, 240, 72, 255);
                m_homeTeamName.effectColor = new Color32(96, 22, 5, 255);
                m_awayTeamName.color = new Color32(255, 255, 255, 255);
                m_awayTeamName.effectColor = new Color32(16, 1, 0, 255);
            }

        }

        if (GameManager.GetInstance().m_myHomeAway == GEnum.HOMEAWAY.AWAY)
        {
            m_AwayLogo.spriteName = "emb_magi_01_128";
            m_HomeLogo.spriteName = "emb_tounan_01_128";
            m_awayTeamName.text = "うちのチーム";
            m_homeTeamName.text = "相手チーム";
        }
        else
        {
            m_AwayLogo.spriteName = "emb_tounan_01_128";
            m_HomeLogo.spriteName = "emb_magi_01_128";
            m_homeTeamName.text = "うちのチーム";
            m_awayTeamName.text = "相手チーム";
        }

        //スコア表示
        int start = (int)GameManager.GetInstance().m_startInning;

        // Starts at the away slot of m_startInning, the same formula SetGameInning uses for
        // m_rotationCount; columns 7 to 9 map to array slots 0 to 2.
        int scoreIndex = (start - 1) * 2;
        for (int i = 7; i <= 9; ++i)
        {

            // Innings before the start inning show 0 without moving scoreIndex.
            if (i >= start)
            {

				// Half-innings not yet reached are hidden, and the half in play turns red when it
				// has runs. With start 7 and m_rotationCount 13, inning 7 shows slots 12 and 13
				// (13 in red if it scored), while innings 8 and 9 are hidden.
				if (scoreIndex <= GameManager.GetInstance().m_rotationCount) {
                    
					m_AwayScore[i-7].gameObject.SetActive(true);
					m_AwayScore [i - 7].text = (GameManager.GetInstance ().m_score [scoreIndex]).ToString ();
					if (scoreIndex == GameManager.GetInstance ().m_rotationCount && GameManager.GetInstance ().m_score [scoreIndex] > 0) {
						m_AwayScore [i - 7].color = Color.red;
					} else {
						m_AwayScore [i - 7].color = new Color32 (70, 73, 98, 255);
					}

				} else {
					m_AwayScore[i-7].gameObject.SetActive(false);
					m_AwayScore [i - 7].text = string.Empty;
				}
				// scoreIndex moves on to the home half of the same inning, and after the second
				// increment to the next inning's away half.
				scoreIndex++;

				if (scoreIndex <= GameManager.GetInstance ().m_rotationCount) {
                    
					m_HomeScore[i-7].gameObject.SetActive(true);
					m_HomeScore [i - 7].text = (GameManager.GetInstance ().m_score [scoreIndex]).ToString ();
					if (scoreIndex == GameManager.GetInstance ().m_rotationCount && GameManager.GetInstance ().m_score [scoreIndex] > 0) {
						m_HomeScore [i - 7].color = Color.red;
					} else {
						m_HomeScore [i - 7].color = new Color32 (70, 73, 98, 255);
					}
				} else {
					m_HomeScore[i-7].gameObject.SetActive(false);
					m_HomeScore [i - 7].text = string.Empty;
				}

				scoreIndex++;

            }
            else
            {
                m_AwayScore[i-7].text = "0";
                m_HomeScore[i-7].text = "0";
            }
        }

        // Slot 3 always shows the totals from GetTeamScore.
        m_AwayScore[3].gameObject.SetActive(true);
        m_HomeScore[3].gameObject.SetActive(true);
        m_AwayScore[3].text = GameManager.GetInstance().GetTeamScore(GEnum.HOMEAWAY.AWAY).ToString();
        m_HomeScore[3].text = GameManager.GetInstance().GetTeamScore(GEnum.HOMEAWAY.HOME).ToString();


        if (m_tween != null)
        {
            // Rewinding first makes the tween replay on every enable.
            m_tween.ResetToBeginning();
            m_tween.PlayForward();
        }
      
    }

	// Update is called once per frame
	void Update () {
	
	}
}
