/*
 * Runs the defensive side of a play as a scene singleton: Awake registers the instance, and Start
 * sets up the camera control, fielder, defence UI and hit ball. Play events such as a hit, a walk,
 * a hit-by-pitch or a side change set m_status and give the fielder a scene change. ViewSetting
 * adjusts camera and ball for the current PlayManager state. Fielder updates come from FixedUpdate
 * at normal time scale and from Update in slow motion, never from both. A shared 30-entry table
 * supplies the random rolls used to pick home-run cameras.
 */
using UnityEngine;
using System.Collections;

public class DefenceManager : MonoBehaviour
{
    /// <summary>
    /// The last play event handled; Steal, PickOff and ClickStealRunner check it before acting.
    /// </summary>
    public enum Status : int
    {
        None,

        PickOff,        
        Steal,      
        Hitting,        

        FourBalls,      
        HitByPitched,       
        WildPitch,
        StrikeOutNotOut,
    };


	public  BallPark					m_ballPark;
	public 	Fielder						m_fielder;	
	public 	RefereeManager				m_refereeMgr;
	public 	Ball						m_hittingBall;

	[HideInInspector]
	public FieldViewCameraControl		m_fieldViewCameraCtl;

    [HideInInspector]
    public DefenceUI                    m_defenceUI;

    [HideInInspector]
    public Status                       m_status        = Status.None;

    /// <summary>
    /// Set in Awake, so GetInstance returns null before any Awake and the most recently awakened
    /// instance afterwards.
    /// </summary>
    static  DefenceManager              m_instance      = null;


    #region 테스트 코드
    // ====== [ 타구, 주자 테스트 세팅 ] ======
    [Header( "= 타구,주자 테스트 세팅========" )]
    public bool inputFlag;              // 테스트세팅 활성화


    [Header( "타구 설정" )]
    public string ballValue;            // 엑스트라 실행시 확인하기 존에서 뽑은 값 입력 각각은 , 로 구분
    public float iAX;                   // X각 
    public float iAY;                   // Y각 
    public float iV0;                   // 초기 속도

    [Header( "주자 생성" )]
    public bool bRunner_3B;             // 주자 테스트 

    public bool bRunner_2B;             // 주자 테스트 

    public bool bRunner_1B;             // 주자 테스트 
    // ========================================

    public static ushort[] randomValue          = new ushort[30];
    /// <summary>
    /// Read position in randomValue; InitRandomValue resets it to 0.
    /// </summary>
    public static ushort randomValueCnt         = 0;

    [HideInInspector]
    public bool m_bStartWindUp                  = false;

    [HideInInspector]
    public bool m_bSkill                        = false;

    [HideInInspector]
    public bool bScreenSwap;                    // 런너 스크린 엔알 좌측 캠카 반환

    [HideInInspector]
    public float m_secendPerFrame               = 0.06f;


    #endregion
    void Awake()
    {
        m_instance = this;
        
        Common.SettingQuality( 0 );
    }
    public static DefenceManager GetInstance()
    {
        return m_instance;
    }
    void Start()
    {
        Init();
    }
    /// <summary>
    /// Creates the camera control, fielder and UI only when they are missing. m_hittingBall has no
    /// null check, so it must already be assigned; it is re-initialised and reparented under this
    /// object on every call.
    /// </summary>
    public void Init()
    {
        // Adds the main camera's FieldViewCameraControl when it has none, else takes the one it has.
        if ( UnityEngine.Camera.main.gameObject.GetComponent<FieldViewCameraControl>() == null )
        {
            m_fieldViewCameraCtl = UnityEngine.Camera.main.gameObject.AddComponent<FieldViewCameraControl>();
        }
        else
        {
            m_fieldViewCameraCtl = UnityEngine.Camera.main.gameObject.GetComponent<FieldViewCameraControl>();
        }

        if ( m_fielder == null )
        {
            m_fielder = new Fielder();
        }

        if ( m_defenceUI == null )
        {
            // Needs UIManager to have a current UI, because the new DefenceUI is parented there at
            // its origin with unit scale.
            m_defenceUI = Object.Instantiate( BaseSingleton<LoadingManager>.GetInstance().LoadUI( "Etc", "DefenceUI" ) ).GetComponent<DefenceUI>();
            m_defenceUI.transform.parent        = BaseSingleton<UIManager>.GetInstance().currentUI.transform;
            m_defenceUI.transform.localScale    = Vector3.one;
            m_defenceUI.transform.localPosition = Vector3.zero;
        }

        m_hittingBall.Init();
        m_hittingBall.SetParent( transform );
    }
    public void FielderSetting()
    {
        m_fielder.FielderLoading();
        m_fielder.SetFielder();
		m_fielder.SetFielderOff( false );
    }
    public void RunnerSetting()
    {
    }

    /// <summary>
    /// Clears the wind-up flag first. The field camera is enabled only in DefenseView, and the
    /// batter and pitcher views hide the ball and disable it. Other states leave the camera as it
    /// was, but the UI still refreshes.
    /// </summary>
    public void ViewSetting()
    {
        if ( m_fielder == null )
        {
            return;
        }

        m_bStartWindUp = false;
        switch ( PlayManager.GetInstance().m_state )
        {
            case PlayManager.State.DefenseView:
            {
                m_fieldViewCameraCtl.enabled = true;
                break;
            }
            case PlayManager.State.HitterView:
            {
                m_hittingBall.HideBall();
                m_fieldViewCameraCtl.enabled = false;
                break;
            }
            case PlayManager.State.PitcherView:
            {
                m_hittingBall.HideBall();
                m_fieldViewCameraCtl.enabled = false;
                break;
            }
        }

        m_defenceUI.ViewSetting();
    }

    /// <summary>
    /// At time scale 1 or above the fielder advances on the physics step; slower scales are left to
    /// Update.
    /// </summary>
    void FixedUpdate()
    {
        if ( Time.timeScale >= 1f )
        {
            if ( PlayManager.GetInstance().m_state != PlayManager.State.DefenseView )
            {
                m_fielder.UpdateTootaFielder();
            }
            else if ( PlayManager.GetInstance().m_state == PlayManager.State.DefenseView )
            {
                m_fielder.UpdateFielder();
            }
        }
    }

    void Update()
    {
        // In slow motion the fielder advances once per rendered frame instead. Outside DefenseView
        // this also runs at scale 0 and returns before the key check. In DefenseView at scale 0
        // nothing advances.
        if ( Time.timeScale < 1f )
        {
            if ( PlayManager.GetInstance().m_state != PlayManager.State.DefenseView )
            {
				m_fielder.UpdateTootaFielder();
                return;
            }
            else if (Time.timeScale > 0f && PlayManager.GetInstance().m_state == PlayManager.State.DefenseView)
            {
				m_fielder.UpdateFielder();
            }
        }

        // Space swaps the main and runner cameras, in DefenseView only.
        if ( Input.GetKeyUp( KeyCode.Space ) && PlayManager.GetInstance().m_state == PlayManager.State.DefenseView )
        {
            bScreenSwap = !bScreenSwap;
            SetTestCamera( bScreenSwap );
        }
    }

    public void SetTestCamera(bool screenSwap)
    {
        Camera smallCamera	= m_defenceUI.RunnerScreen.GetComponent<RunnerScreen>().RunnerCamera;
        Camera bigCamera	= UnityEngine.Camera.main;

		// screenSwap true puts the main camera into the runner screen's render texture at a narrow FOV
		// and renders the small camera full screen. false restores the reverse.
		if ( screenSwap )
		{
            smallCamera.orthographic         = false;
            smallCamera.fieldOfView          = 50f;

            bigCamera.fieldOfView			 = 15f;

            m_fieldViewCameraCtl.m_targetFov = 15f;
            m_fieldViewCameraCtl.DEFAULT_FOV = 15;
            smallCamera.targetTexture        = null;
            bigCamera.targetTexture          = ( m_defenceUI.RunnerScreen.GetComponent<RunnerScreen>().ScreenBox.transform.Find( "Screen/Screen" ).GetComponent<UITexture>().mainTexture as RenderTexture );
		}
		else
		{
            smallCamera.orthographic        = true;
            // As a small window, the runner camera is orthographic with a half-height of 2.5.
            smallCamera.orthographicSize    = 2.5f;

            bigCamera.fieldOfView			= 45f;

            m_fieldViewCameraCtl.m_targetFov= 45f;
            m_fieldViewCameraCtl.DEFAULT_FOV= 45;

            m_defenceUI.RunnerScreen.GetComponent<RunnerScreen>().RunnerCamera.targetTexture    = ( m_defenceUI.RunnerScreen.GetComponent<RunnerScreen>().ScreenBox.transform.Find( "Screen/Screen" ).GetComponent<UITexture>().mainTexture as RenderTexture );
            bigCamera.targetTexture             = null;
		}
    }

    void LateUpdate()
    {

    }

    /// <summary>
    /// The state changes to DefenseView before the ball is created. The ball then starts from
    /// m_checkTotalFrame rather than 0, and the fielder gets a HomeRun scene change. The runner
    /// minimap and screen are turned off.
    /// </summary>
    public void HittingBallHomerunDirect()
    {
        PlayManager.GetInstance().SetState( PlayManager.State.DefenseView );
        m_status = Status.Hitting;
        m_hittingBall.CreateBall( 0, m_hittingBall.m_checkTotalFrame ); // 홈런체크 
        m_fielder.SetCatchBall();
        m_fielder.SetSceneChange( Fielder.SceneChangeType.HomeRun, 120 );

        //UI Off
        m_defenceUI.RunnerMinimapUI.SetActive( false );
        m_defenceUI.RunnerScreen.SetActive( false );
    }

    /// <summary>
    /// Creates the ball and lets the fielder react, then picks a camera. In AI play the AI hit
    /// camera is used, first moved to the fixed hitter pose when m_myHomeAway matches the defending
    /// side. Otherwise the normal hit camera is used. DefenseView is set last.
    /// </summary>
    public void HittingBall()
    {
        m_status = Status.Hitting;

        m_hittingBall.CreateBall( 0, 0 );
        m_fielder.SetCatchBall();       
        if ( PlayManager.GetInstance().m_tootaMgr.m_aIPlay == true )
        {
			if ( GameManager.GetInstance().m_myHomeAway == GameManager.GetInstance().GetHomeAwayDefence() )
			{
				m_fieldViewCameraCtl.SetCameraPosition( TootaManager.GetInstance().m_fixedCameraPosHitter );
				m_fieldViewCameraCtl.RotateTarget( TootaManager.GetInstance().m_fixedCameraRotHitter, 1f );
			}
            m_fieldViewCameraCtl.HitBallCameraSetting_AI( m_hittingBall.m_shadowPrefab.transform );
        }
        else
        {
            m_fieldViewCameraCtl.HitBallCameraSetting( m_hittingBall.m_shadowPrefab.transform, true );
        }

        // GetRandomRatio(100) always returns true, so every ball judged a home run gets an effect
        // camera. For a start angle strictly between 70 and 110, a roll of 0–29 fixes the camera
        // at (-40, 20, 40), 30–59 at (40, 20, 40), and 60–99 keeps its position. All three cases
        // then target and turn toward the ball.
        if ( m_hittingBall.m_ballCheckResult == Ball.FENCERELSULT.HomeRun && GetRandomRatio(100) == true)
        {
            if ( m_hittingBall.m_startAngleX > 70 && m_hittingBall.m_startAngleX < 110 )
            {
                int rand = GetRandomValue( 0, 100 );
                if ( rand < 30 )
                {
                    m_fieldViewCameraCtl.SetCameraPosition( new Vector3( -40f, 20f, 40f ) );
                    m_fieldViewCameraCtl.CameraSetting( FieldViewCameraControl.VIEW_TYPE.EFFECT_FIXED );
                }
                else if ( rand < 60 )
                {
                    m_fieldViewCameraCtl.SetCameraPosition( new Vector3( 40f, 20f, 40f ) );
                    m_fieldViewCameraCtl.CameraSetting( FieldViewCameraControl.VIEW_TYPE.EFFECT_FIXED );
                }
                m_fieldViewCameraCtl.SetTarget( m_hittingBall.m_ballObj, Vector3.zero, -1 );
                m_fieldViewCameraCtl.CameraRotate( m_hittingBall.m_ballObj.position, 1 );
            }
            else
            {
                m_fieldViewCameraCtl.SetTarget( m_hittingBall.m_ballObj, Vector3.zero, -1 );
                m_fieldViewCameraCtl.CameraRotate( m_hittingBall.m_ballObj.position, 1 );
                m_fieldViewCameraCtl.CameraSetting( FieldViewCameraControl.VIEW_TYPE.EFFECT_FIXED );
            }
        }
        PlayManager.GetInstance().SetState( PlayManager.State.DefenseView );
    }


    public void PickOff(Base b)
    {
        if ( m_status == Status.PickOff || m_status == Status.Steal )
        {
            return;
        }
    }


    public bool CheckBaseSteal(Base b)
    {
        return false;
    }


    public void ClickStealRunner(Base b)
    {
        if(m_status == Status.PickOff || m_status == Status.Steal)
        {
            return;
        }
    }

    public void Steal()
    {       
        // Ignores the request during quit, DefenseView or no state, during a side-change or
        // game-result scene, and while a walk or hit-by-pitch is in progress.
        if ( PlayManager.GetInstance().m_state == PlayManager.State.GameQuit ||
             PlayManager.GetInstance().m_state == PlayManager.State.DefenseView ||
             PlayManager.GetInstance().m_state == PlayManager.State.None ||
             m_fielder.m_sceneChangeType == Fielder.SceneChangeType.AttackRotation ||
             m_fielder.m_sceneChangeType == Fielder.SceneChangeType.GameResult ||
             m_status == Status.FourBalls ||
             m_status == Status.HitByPitched)
        {
            return;
        }
      
        bool bTutorial = false;

        if ( bTutorial )
        {
            PlayManager.GetInstance().SetState( PlayManager.State.DefenseView );

            m_fielder.m_relayerWho = 10;
            m_fielder.SetAllNoneJob();
            m_fielder.SetHittingFielderPos();
            GetInstance().m_status = Status.Steal;
            m_hittingBall.CreateBall( 0, 0 );
        }
    }

    /// <summary>
    /// Mirrors HitByPitched with the same 120. The two differ only in status, scene type and
    /// m_ballWho, which is 1 here and 0 there.
    /// </summary>
    public void BaseOnBalls() // 사구
    {
        m_status = Status.FourBalls;
        m_fielder.m_state = Fielder.State.SceneChange;
        m_fielder.SetSceneChange( Fielder.SceneChangeType.FourBalls, 120 ); // 타자나오는거
        m_fielder.m_ballWho = 1;
        m_fielder.m_bFoul = false;
    }

    public void HitByPitched() // 데드볼
    {
        m_fielder.m_state = Fielder.State.SceneChange;
        m_status = Status.HitByPitched;
        m_fielder.SetSceneChange( Fielder.SceneChangeType.HitByPitched, 120 );
        m_fielder.m_ballWho = 0;
        m_fielder.m_bFoul = false;
    }

    public void StrikeOutNotOut()
    {

    }

    /// <summary>
    /// From the batter or pitcher view, the side change starts at once and switches to DefenseView.
    /// From any other state it waits one second in CoroutineRotationUI, which changes neither the
    /// play state nor the fielder state.
    /// </summary>
    public void AttackRotation()
    {
        if ( PlayManager.GetInstance().m_state == PlayManager.State.HitterView ||
            PlayManager.GetInstance().m_state == PlayManager.State.PitcherView )
        {
            m_fielder.m_state = Fielder.State.SceneChange;
            PlayManager.GetInstance().SetState( PlayManager.State.DefenseView );
            m_fielder.SetSceneChange( Fielder.SceneChangeType.AttackRotation, 150 );
            m_defenceUI.AttackRotationUI();
        }
        else
        {
            StartCoroutine( CoroutineRotationUI() );
        }
    }

    IEnumerator CoroutineRotationUI()
    {
        // WaitForSeconds counts scaled time, so slow motion stretches this wait and a time scale
        // of 0 holds it.
        yield return new WaitForSeconds( 1.0f );

        m_fielder.SetSceneChange( Fielder.SceneChangeType.AttackRotation, 150 );
        m_defenceUI.AttackRotationUI();
    }
    /// <summary>
    /// Stays set until the next ViewSetting clears it.
    /// </summary>
    public void StartWindUp() // 느린공 체크
    {
        m_bStartWindUp = true;
    }
    /// <summary>
    /// Scales a 16-bit draw into [min, max). For example, with 0 and 100 divVal is 655.35: a raw
    /// value of 32768 gives 50, and the top stored value 65534 gives 99. When min equals max, the
    /// float division yields infinity and the result is min.
    /// </summary>
    public static int GetRandomValue(int min, int max)
    {
        InitRandomValue();

        int value = randomValue[randomValueCnt];

        float divVal = 65535f / ( max-min );

        value        = (int)(value / divVal) + min;

        if ( (++randomValueCnt) >= randomValue.Length )
        {
            randomValueCnt = 0;
        }
        return value;
    }

    /// <summary>
    /// Rolls a value in [0, 100) and compares it with ratio, so a ratio of 0 is never true and 100
    /// or more is always true.
    /// </summary>
    public static bool GetRandomRatio(int ratio)
    {
        if ( GetRandomValue(0, 100) < ratio )
        {
            return true;
        }
        return false;
    }

    public static void InitRandomValue()
    {
        for ( ushort i = 0 ; i < randomValue.Length ; i++ )
        {
            // The ushort arguments select the int overload of Random.Range, whose upper bound is
            // exclusive, so stored values run from 0 to 65534.
            randomValue[ i ] = ( ushort )Random.Range( ushort.MinValue, ushort.MaxValue );
        }
        randomValueCnt = 0;
    }

    /// <summary>
    /// The result is in screen pixels in x and y, with z as the distance from the main camera.
    /// </summary>
    public static Vector3 Get3DTo2DPos( Vector3 vec )
    {
        vec = Camera.main.WorldToScreenPoint( vec );
        return vec;
    }

    /// <summary>
    /// Queues the GameResult scene change when the added runs end the game. The score sound and the
    /// score UI refresh run in every case.
    /// </summary>
    public void AddScore(int add = 1)
    {       
        GameManager.GetInstance().AddScore(add);
		if ( GameManager.GetInstance().IsEndGameAtAddScore() == true )
		{
			m_fielder.SetSceneChange( Fielder.SceneChangeType.GameResult, 150 );
		}


        BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "Score", false, false, true);

        m_defenceUI.InGameScoreUI.GetComponent<ScoreUI>().Set();
    }

    public void AddBatterIdx()
    {
        GameManager.GetInstance().AddBatterIdx();
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }
}
