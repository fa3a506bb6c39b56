using UnityEngine;

public class TootaUIManager : UIMainContainer 
{
	[HideInInspector] public		 TootaManager				m_tootaMgr;

 	public							Transform					m_TootaUIParent;					// TootaUI 아기영웅 하위의 오브젝트들

    [Header("타격모드 , 피칭모드 , 메뉴 버튼")]
	public							GameObject					m_hitterControlObj;
	public							GameObject					m_btn_PowerSwing;
	public							GameObject					m_btn_Swing;
	public							GameObject					m_btn_Menu;				// 공격,수비시 버튼
	public							GameObject					m_btn_HitterMode;
	public							GameObject					m_btn_PitcherMode;
	public							GameObject					m_menuTitle;

    [Header("타격모드 , 피칭모드 , 메뉴 버튼")]
	public							GameObject					m_btn_BeforePit;				// 수비할때 보기 버튼

    [Header("힘 게이지")]
	public							GameObject					m_skillGaugeObj;
	public							AngerGaugeUI				m_skillGauegeUI;			// 공격 , 수비의 기술 게이지를 담당하는 UI

	[Header("스탯")]
	public							GameObject					m_ingameStateObj;
	public							InGameStateInfoUI			m_ingameStateInfo;			// 인게임 스탯창

	[Header("안타, 삼진 등")]
	public							TootaJudgmentUI				m_judgment;
		
	[Header("아웃")]
	public							GameObject					m_pitchedBallInfoObj;
	public							UILabel						m_pitchedBallLabel;
	public							UISprite					m_pitchedBallSprite;

	public							GameObject					m_playTypeObj;


	public							GameObject					m_nextBallObj;

	[Header("타자모드 UI")]
	public							GameObject					m_dragTypeObj; 				
	public							InGamePitchingUI			m_dragePit; 				
	public							HitterIndicator				m_indicator;

	[Header("피처모드 UI")]
	public							SelectPitchingControl		m_SelectPitControl; 			// 공 종류 선태

	public							PlayerSelectUI				playerSelectUI;				// 작전선택 UI
	
	[Header("카운팅UI")]
	public							GameObject					m_inGameOutObj;
	public							InGameOutUI					m_inGameOut;
	public							GameObject					m_inGameTimeObj;
	public							InGameTimeUI				m_inGameTime;

	public							GameObject					m_inGameQuitObj;

	public							GameObject					m_inGameResultObj;
	public							InGameResultUI				m_inGameResult;
	
	// 각 UI들이 On/Off 되어있는지 확인. 토타 종료시 씀.
    public GameObject[] arrObject_onoff = null;
	public bool[] arrObject_state 		= null;

    private string[] m_playTypeNoticeName = new string[2] { "player", "com" };
    private bool m_bPitchedballInfo;
    private int m_pitchedballInfo_currentFrame;
    private int m_pitchedballInfo_maxFrame;

    protected override void Open()
	{
        // 부모클래스 Open() 실행
        base.Open();

        // UI,버튼 초기화
		this.UIArr_Init();
		this.DefenceView_Init();
		this.m_skillGauegeUI.InitGauge();
	}

	private void UIArr_Init()
	{
		// 토타의 모든 UI를 끄기(off) 전에, 각 UI들의 On/Off 상태를 저장.
		this.arrObject_onoff = null;
        this.arrObject_state = null;

        // The arrays are sized from the children present when Open runs. Children added later are
        // never hidden or restored. Hide and show rely on both arrays having the same length.
        int nArr = this.m_TootaUIParent.childCount;

		// 각 레이어의 UI Object를 배열에 저장
        this.arrObject_onoff = new GameObject[nArr];
		this.arrObject_state = new bool[nArr];

		for (int i = 0; i < nArr; ++i)
		{
			this.arrObject_onoff[i] = this.m_TootaUIParent.GetChild(i).gameObject;
		}

	}

    private void FixedUpdate()
	{
		Update_PitchedBallInfo();
	}

	// ===========================================
	// TootaUI(UIRoot_ToonTaouna) 전체를 가림.
	// air hockey || magnetic battle 으로 넘어갈 때 
	// 다른 UI는 TootaUI의 하위에 있으므로 같이 가려질 것임.
	public void HideTootaUI()
	{
		if(this.m_tootaMgr == null)
			this.m_tootaMgr = TootaManager.GetInstance();
		
		// Tooat UI 전체를 숨김.

		if(this.arrObject_onoff == null)
			return;

        int nArr = this.arrObject_onoff.Length;
		for(int i = 0; i < nArr; ++i )
		{
			if(this.arrObject_onoff[i] != null)
			{
				// Saves each child's own active flag before hiding it, so ShowTootaUI can put
				// every panel back as it was. A second call without a show in between would save
				// false for everything and lose the earlier state.
				this.arrObject_state[i] = this.arrObject_onoff[i].activeSelf;
				this.arrObject_onoff[i].SetActive(false);
			}
		}

		// 인게임스탯UI와 토타가 연계되는 부분을 예외로 설정함.
		if(this.m_tootaMgr.nowState > GEnum.TOOTA_STATE.TS_PLAYER_INTRO && 
		   this.m_tootaMgr.nowState <= GEnum.TOOTA_STATE.TS_HITTING)
		{
			if(PlayManager.GetInstance().m_state == PlayManager.State.HitterView || PlayManager.GetInstance().m_state == PlayManager.State.PitcherView) {
				this.m_skillGaugeObj.SetActive(true);
			}
		}
		
	}
	
	// ===========================================
	// air hockey => magnetic battle 으로 넘어갔다가 다시 토타로 돌아왔을 때 불림.
	public void ShowTootaUI()
	{
		if(this.m_tootaMgr == null)
			this.m_tootaMgr = TootaManager.GetInstance();

		if(this.arrObject_onoff == null)
			return;

        int nArr = this.arrObject_onoff.Length;
        for (int i = 0; i < nArr; ++i )
		{
			if(this.arrObject_onoff[i] != null)
			{
				// Restores from the flags saved by HideTootaUI. If no hide has run since
				// UIArr_Init, every flag is still false, so every panel ends up hidden.
				this.arrObject_onoff[i].SetActive(this.arrObject_state[i]);
			}				
		}

	}

    // ===========================================
    // Auto시 TootaUI 상태
    public void ViewAutoTootaUI()
    {
        // Hides everything first and then turns on only what auto play needs. The game-result,
        // not-started and quit states each return early, so they never get the out or timer panel.
        this.HideTootaUI();

        // 현재 상태가 게임 결과창일 경우
        if (this.m_tootaMgr.m_playMgr.m_state == PlayManager.State.GameResult)
        {
            this.ViewResult(true);
            this.playerSelectUI.gameObject.SetActive(false);
            this.HidePlayTypeNotice();
            return;
        }

        // 현재 상태가 게임 시작 전일경우
		if (this.m_tootaMgr.m_playMgr.m_state == PlayManager.State.TeamPreview) {
			this.m_btn_HitterMode.SetActive(false);
			this.m_btn_PitcherMode.SetActive(false);

            m_menuTitle.SetActive(true);
			this.playerSelectUI.gameObject.SetActive(false);
            this.HidePlayTypeNotice();
            return;
        }

        // 게임 그만두기일 경우
        if(this.m_tootaMgr.m_playMgr.m_state == PlayManager.State.GameQuit)
        {
            this.m_menuTitle.SetActive(true);
            this.m_inGameQuitObj.SetActive(true);
            this.playerSelectUI.gameObject.SetActive(false);
            this.HidePlayTypeNotice();
            return;
        }

		if(this.m_tootaMgr.IsAttack())
		{
			// 타석 - aIPlay == false일 경우 조이스틱 보여줌.
			if(this.m_tootaMgr.m_aIPlay == false)
				this.m_hitterControlObj.SetActive(true);
			else
				this.ShowPlayTypeNotice(GEnum.NOTICE_PLAYTYPE.TYPE_AI);

            this.m_btn_Menu.SetActive(true);

            this.m_ingameStateObj.SetActive(true);
            
		}
		else
		{
			if(this.m_tootaMgr.m_aIPlay == false)
			{
                // 수비 - 피칭 조작 방식이 origin일 경우 공보기 버튼 보여줌.
                if (this.m_tootaMgr.m_pitchingControlType == GEnum.PITCHING_CONTROLTYPE.TYPE_ORIGIN)
                    this.m_btn_BeforePit.SetActive(true);
			}
			else
				this.ShowPlayTypeNotice(GEnum.NOTICE_PLAYTYPE.TYPE_AI);

            this.m_ingameStateObj.SetActive(true);
            
		}

		// Game modes 0 and 2 count outs. Any other mode shows the timer instead.
		if (PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Normal || PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Challenge)
        {
            this.m_inGameOutObj.SetActive(true);
        }
        else
        {
            this.m_inGameTimeObj.SetActive(true);
        }
    }   

	// =========================================== 
	// TootaManager Init()시 호출
	// 디펜스 뷰를 초기하하는 부분.
	public void DefenceView_Init()
	{
		if(this.m_tootaMgr == null)
			this.m_tootaMgr = TootaManager.GetInstance();

		// Every init starts with this flag set. DefenceView_switch only toggles it, so after an
		// odd number of switches it stays flipped until the next init.
		this.m_tootaMgr.m_bTempDefenceViewFlag = true;
	}

	// ===========================================
	// 타석에서 수비창을 보기위해 임시로 스위치 함.
	public void DefenceView_switch()
	{
		this.m_tootaMgr.m_bTempDefenceViewFlag = !this.m_tootaMgr.m_bTempDefenceViewFlag;
	}

	// ===========================================
	// 인 공격 => 조이스틱 on
	public void Set_JoystickControl(GEnum.RESOLUTIONTYPE _type)
	{
    	Common.View(this.m_hitterControlObj);	

	}
	
	// ===========================================
	// 타석 on
	public void ShowJoystick()
	{
		this.Set_JoystickControl(this.m_tootaMgr.m_resolution_Type);
	}
	
	// ===========================================
	// 타석 off
	public void HideJoystick()
	{
		Common.Hide(this.m_hitterControlObj);
	}

	// ===========================================
	// 방망이를 마우스(혹은 터치) 포지션에 따라 움직임
	public void MoveBatCursor()
	{
		// 배팅에서 방망이 움직이는 포지션
		Vector3 vStartScreen = this.m_tootaMgr.m_uiCamera.GetComponent<Camera>().WorldToScreenPoint(this.m_tootaMgr.m_hitCourseStartPosition);
		Vector3 vCurrentScreen = this.m_tootaMgr.m_uiCamera.GetComponent<Camera>().WorldToScreenPoint(this.m_tootaMgr.m_hitCourseCurrentPosition);
		// The drag is measured in UI-camera screen pixels. Adding it to the base position
		// projected by the main camera makes the bat cursor move the same number of pixels on
		// screen as the finger did.
		Vector3 vResultScreen = vCurrentScreen-vStartScreen;

		// 논리적으로 MoveBatCursor()에서 Camera.main이므로 배팅커서의 포지션을 카메라를 기준으로 변형해준다.
		Vector3 vCursorScreen = Camera.main.WorldToScreenPoint(this.m_tootaMgr.m_hitCourseBasePos) + vResultScreen;
		Vector3 vResult = Camera.main.ScreenToWorldPoint(vCursorScreen);
		// Screen-to-world gives a depth that depends on the screen z. Pinning z to the base keeps
		// the cursor on its plane.
		vResult.z = this.m_tootaMgr.m_hitCourseBasePos.z;
		
		// 배팅 커서 오브젝트 포지션 조정.
		this.m_tootaMgr.m_hitCourseObject.transform.localPosition = vResult;
	}
	
	// ===========================================
	// 던질 공 커서 움직임(Target) 
	public void MovePitchingCursor()
	{
		Vector3 vStartScreen = this.m_tootaMgr.m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(this.m_tootaMgr.m_pitCourseStartPosition);
		Vector3 vCurrentScreen = this.m_tootaMgr.m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(this.m_tootaMgr.m_pitCourseCurrentPosition);
		
		float fSpeed = 3.5f;
		// X is start minus current, so the cursor moves opposite to a horizontal drag but follows
		// a vertical one. Each component is scaled by 3.5: a 0.1 world-unit drag moves it 0.35
		// units.
		Vector3 vMove = new Vector3((vStartScreen.x-vCurrentScreen.x) , (vCurrentScreen.y - vStartScreen.y), 0);

		this.m_tootaMgr.m_pitCourseObject.gameObject.transform.Translate(vMove * fSpeed);
		// Resetting the start to the current point makes each call apply only the movement since
		// the last call. Without this the motion would add up and speed up.
		this.m_tootaMgr.m_pitCourseStartPosition = this.m_tootaMgr.m_pitCourseCurrentPosition;
		
	}

	// ===========================================
	// 던질 커서 위치로 실제 던질 공의 최종 목표지점을 정함.
	public void EndPitchingCursorPosition()
	{
		// Uses the local position, so the ball target is in the cursor parent's space.
		this.m_tootaMgr.m_tootaBallControl.m_endPosition = this.m_tootaMgr.m_pitCourseObject.transform.localPosition;
	}
	
    // ===========================================
    // 마타그룹인 경우, 타격 게이지 활성화
	public void ActiveGaugeForMata()
	{
        this.m_btn_PowerSwing.SetActive(true);
	}

	// 마구의 시간차 공략 Off
	public void ActiveGaugeForMagu()
	{
		return;
	}

	// 마타 그룹인 경우, 타격 게이지 비활성화
	public void NoneActiveGaugeForMata()
	{
		this.m_btn_PowerSwing.SetActive(false);
	}

	public void NoneActiveGaugeForMagu()
	{
        if (this.m_tootaMgr.m_pitchingControlType == GEnum.PITCHING_CONTROLTYPE.TYPE_ORIGIN)
        {
            // Disables the collider before hiding the child, so the power button cannot take a
            // touch in the same frame.
            this.m_btn_BeforePit.transform.Find("PitcherPitchingPower_Btn").GetComponent<BoxCollider>().enabled = false;
            this.m_btn_BeforePit.transform.Find("PitcherPitchingPower_Btn").gameObject.SetActive(false);
        }
	}

	// ===========================================
	// 안타, 삼진, 등 Text UI 표시
	public void ShowJudgment(GEnum.JUDGMENTTYPE _type)
	{
		this.m_judgment.AddJudgment(_type);
	}

	// ===========================================
	// Auto 표시 라벨 보여주기.
	public void ShowPlayTypeNotice(GEnum.NOTICE_PLAYTYPE _type)
	{
		this.m_playTypeObj.SetActive(true);
		
		// The notice type is used as an index into {"player","com"}, so only values 0 and 1 are
		// valid. For example, 1 gives the sprite ingame_tag_auto_com.
		this.m_playTypeObj.transform.Find("GameObject/bg").GetComponent<UISprite>().spriteName = string.Format("ingame_tag_auto_{0}", this.m_playTypeNoticeName[(int)_type]);
	}
	
	// ===========================================
	// Auto 표시 라벨 가리기.
	public void HidePlayTypeNotice()
	{
		this.m_playTypeObj.SetActive(false);
	}
	
	// ===========================================
	// 피칭 구종 표시(방망이에 쳐맞은 경우)
	public void SetPitchedBallInfo(string _ballName = "そっきゅう", string _spriteName = "")
	{
		// Clearing the flag cancels any countdown in progress but leaves the panel as it is. The
		// next ViewPitchedBallInfo then starts a fresh 50-step timer.
		this.m_bPitchedballInfo = false;
		
		this.m_pitchedBallLabel.text = _ballName;
		this.m_pitchedBallSprite.spriteName = _spriteName;
		
	}
	// ===========================================
	// 피칭 구종 표시(방망이에 쳐맞은 경우)
	public void ViewPitchedBallInfo()
	{
		// An info popup that is already counting down is not restarted, and none is shown during
		// AI play.
		if(this.m_bPitchedballInfo || 
		   this.m_tootaMgr.m_aIPlay)
			return;
		
		this.m_bPitchedballInfo = true;
		this.m_pitchedballInfo_currentFrame = 0;
		// FixedUpdate drives the countdown, so this is 50 physics steps, not rendered frames. At
		// the default 0.02 s step that is about one second.
		this.m_pitchedballInfo_maxFrame = 50;
		
		this.m_pitchedBallInfoObj.SetActive(true);
	}
	
	// ===========================================
	// 피칭 구종 숨김(방망이에 쳐맞은 경우)
	private void HidePitchedBallInfo()
	{
		if( !this.m_bPitchedballInfo )
			return;
		
		this.m_bPitchedballInfo = false;
		this.m_pitchedballInfo_currentFrame = 0;
		this.m_pitchedballInfo_maxFrame = 0;
		
		this.m_pitchedBallInfoObj.SetActive(false);
	}
	
	// ===========================================
	// 피칭 구종 상태 Update Per Frame
	private void Update_PitchedBallInfo()
	{
		if( !this.m_bPitchedballInfo )
			return;
		
		this.m_pitchedballInfo_currentFrame++;
		// The panel is hidden on the step where the count reaches the maximum. With 50, that is
		// the 50th FixedUpdate.
		if( this.m_pitchedballInfo_currentFrame >= this.m_pitchedballInfo_maxFrame )
		{
			this.HidePitchedBallInfo();
		}
	}
	
	// ===========================================
	// 토타 타자모드일 때 좌우/상하 라인 설정
	public void SetIndicator(Vector3 _pos)
	{
		this.m_indicator.SetIndicator(_pos);
	}
	
	// ===========================================
	// 타자모드 인디케이터 설정
	public void ShowIndicator()
	{
		this.m_indicator.ShowIndicator();
	}
	
	// ===========================================
	// 타자모드 인디케이터 숨김
	public void HideIndicator()
	{
		this.m_indicator.HideIndicator();
	}
	
	// ===========================================
	// 토타 공격시 결과창
	public void ViewResult(bool onoff)
	{
		this.m_inGameResultObj.SetActive(onoff);
	}

    // =======================================
    public void ViewQuit(bool onoff)
    {
        this.m_inGameQuitObj.SetActive(onoff);
    }
}

public class InGameOutUI : MonoBehaviour
{
    public UILabel m_outcount;

    public void SetOutCount(int outcount)
    {
        m_outcount.text = outcount.ToString();
    }

    void Update()
    {
    }

    void Start()
    {
        m_outcount.text = "0";
    }
}




public class InGamePitchingObjectUI : MonoBehaviour
{
    public UISprite m_sprite;
    public UILabel m_stat;
    public GameObject m_lock;

    /// <summary>
    /// The sprite order matches the type index passed to Set. Types 0 to 4 are valid, and any other
    /// value throws.
    /// </summary>
    private string[] spriteName = { "ingame_bubble_small_red" , "ingame_bubble_small_green" , "ingame_bubble_small_blue" , "ingame_bubble_small_yellow" , "ingame_bubble_small_rainbow" };

    public void Set(int stat ,  int type , bool enable = true )
    {
        m_stat.text = stat.ToString() + "km";
        m_sprite.spriteName = spriteName[type];
        BoxCollider boxcollider = GetComponent<BoxCollider>();
        // Disabling the collider blocks taps on a locked choice. The lock overlay shows exactly
        // when the choice is disabled.
        if ( boxcollider != null ) boxcollider.enabled = enable;

        if ( m_lock != null )
        m_lock.SetActive(!enable);
    }
    

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
