/*
 * Shows a pop-up with both teams' run totals, logos and names, then fades it out. InitSet runs
 * once per component, guarded by m_init, and labels the two sides from m_myHomeAway. Set shows the
 * totals stored by its previous call, reads the new totals from GameManager and starts SetScore,
 * which animates the batting side's number and fades the panel after 1.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class ScoreUI : MonoBehaviour {

    public UISprite m_AwayLogo;
    public UISprite m_HomeLogo;

    public NumberUI m_AwayScore;
    public NumberUI m_HomeScore;

    public UILabel m_AwayName;
    public UILabel m_HomeName;

    public bool m_init = false;
    private int homeScore = 0;
    private int awayScore = 0;

	// Use this for initialization
	void Start () {
        Init();
		float rate = ((float)Screen.width/ Screen.height);
		// Width over height is capped at 0.7 and divided by 0.5625: a 1080x1920 screen gives a
		// scale of 1.0, and any ratio of 0.7 or more gives about 1.24.
		float scale = (rate > 0.7f ? 0.7f : rate) / 0.5625f;
		transform.localScale = new Vector3(scale,scale,1f);
		
    }

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        // m_init stays true, so later enables skip InitSet, and only a direct call relabels the
        // teams.
        if (!m_init)
        {
            InitSet();
            m_init = true;
        }
    }

    public void InitSet()
    {
        awayScore = 0;
        homeScore = 0;

        if (GameManager.GetInstance().m_myHomeAway == GEnum.HOMEAWAY.HOME)
        {
            m_HomeLogo.spriteName = "emb_magi_01_128";
            m_AwayLogo.spriteName = "emb_tounan_01_128";
        }
        else
        {
            m_HomeLogo.spriteName = "emb_tounan_01_128";
            m_AwayLogo.spriteName = "emb_magi_01_128";
        }

        m_HomeLogo.MakePixelPerfect();
        m_AwayLogo.MakePixelPerfect();

        if (m_AwayName != null)
            if (GameManager.GetInstance().m_myHomeAway == GEnum.HOMEAWAY.AWAY)
            {
            m_AwayName.text = "うちのチーム";
            }
            else
            {
            m_AwayName.text = "お前のチーム";
            }
        if (m_HomeName != null)
            if (GameManager.GetInstance().m_myHomeAway == GEnum.HOMEAWAY.HOME)
            {
                m_HomeName.text = "うちのチーム";
            }
            else
            {
                m_HomeName.text = "お前のチーム";
            }
}

    public void Set()
    {
        // Alpha goes back to 1 in case an earlier fade ran, and the object has to be active before
        // StartCoroutine will run.
        GetComponent<UIPanel>().alpha = 1;
        gameObject.SetActive(true);
        // The old totals are shown first, then replaced by the new totals that SetAni animates to.
        m_AwayScore.SetView(awayScore);
        m_HomeScore.SetView(homeScore);

        awayScore = GameManager.GetInstance().GetTeamScore(GEnum.HOMEAWAY.AWAY);
        homeScore = GameManager.GetInstance().GetTeamScore(GEnum.HOMEAWAY.HOME);

        StopCoroutine("SetScore");
        StartCoroutine("SetScore");
    }

    IEnumerator SetScore()
    {
        float time = 0;
        do
        {
            // Yielding a plain value waits one frame; on the first pass only the side now batting
            // gets its number animated.
            yield return Time.deltaTime;
            if (time == 0)
            {
                if (GameManager.GetInstance().GetHomeAwayAttack() == GEnum.HOMEAWAY.AWAY) { 
                    m_AwayScore.SetAni(awayScore);
                }else{
                    m_HomeScore.SetAni(homeScore);
                }
            }
            else if (time > 1.2f)
            {
                // Fades at one alpha unit per second, then deactivates the pop-up.
                GetComponent<UIPanel>().alpha -= Time.deltaTime;
                if (GetComponent<UIPanel>().alpha <= 0)
                {
                    gameObject.SetActive(false);
                    break;
                }
            }
            time += Time.deltaTime;
        } while (true);
    }
}
