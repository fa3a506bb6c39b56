/*
 * Drives the basic baseball mode as a state machine over TOOTA_STATE. SetState records the new
 * state through the base class, which zeroes the state timer, and then SetTootaState runs that
 * state's entry actions. Some entry actions chain straight into the next state by calling SetState
 * again. On each Loop tick the base StateUpdate advances the timer and, while the manager's view
 * is shown, TootaStateUpdate handles the timed transitions and per-frame AI hitting. Behaviour
 * branches on attacking versus defending, AI play and the pitching control type, all read from the
 * shared TootaManager.
 */
using UnityEngine;
using System.Collections;
using GEnum;

public class BaseBallBasic : BaseRuleManager
{
    /// <summary>
    /// Seconds the player intro lasts before moving to PITCHER_WAIT, measured from the moment the
    /// state was entered.
    /// </summary>
    const float     IntroWaitTime = 2.0f;

  protected override void Init ()
  {
    base.Init ();
    gameMode = GEnum.eGAMEMODE.BASEBALL_BASIC;
  }
  
  protected override void Open ()
  {
    base.Open ();
  }
  
  protected override void Loop ()
  {
    base.Loop ();
  }
    //-----------------------------
    public override void SetState(TOOTA_STATE _state) {

        // Re-entering the current state is ignored, so entry actions never run twice in a row and
        // the chained SetState calls cannot loop on one state.
        if (nowState == _state) return;
        base.SetState(_state);
        SetTootaState( _state );
    }
    protected override void StateUpdate() {
        base.StateUpdate();

        // While the view is hidden the base timer still runs, but no timed transition fires.
        if ( !m_tootaMgr.m_showTootaView ) return;

        TootaStateUpdate();
    }



  
    public void TootaStateUpdate() {
        switch (nowState) {
            case TOOTA_STATE.TS_MENU:
                break;
            case TOOTA_STATE.TS_WAITING:
                break;
            case TOOTA_STATE.TS_PLAYER_INTRO:
                if ( m_statePassedTime >= IntroWaitTime ) {
                    this.SetState( TOOTA_STATE.TS_PITCHER_WAIT );
                    m_tootaMgr.m_tootaBallTrans.gameObject.SetActive(false);

                    // Under AI play the count is set to 2 strikes and 3 balls before the pitch.
                    if ( m_tootaMgr.m_aIPlay ) {
                        GameManager.GetInstance().m_strikeCount = 2;
                        GameManager.GetInstance().m_ballCount = 3;
                    }
                }
                break;

            case TOOTA_STATE.TS_PITCHER_WAIT:
                tootaUIMgr.m_ingameStateInfo.SetGameInfo();
                GameManager.GetInstance().m_timepause = true;
                // Advances when attacking, or when defending under AI play or a non-origin control
                // type. A human defender with TYPE_ORIGIN control stays here, as nothing in this
                // method moves it on. The delay is m_nextStateCallTime, set on entry: 0.1 s for
                // AI, 0.5 s otherwise.
                if(m_tootaMgr.IsAttack() || (!m_tootaMgr.IsAttack() && (m_tootaMgr.m_aIPlay || m_tootaMgr.m_pitchingControlType != GEnum.PITCHING_CONTROLTYPE.TYPE_ORIGIN)))
                {
                    if ( m_tootaMgr.m_nextStateCallTime < m_statePassedTime )
                        this.SetState( TOOTA_STATE.TS_SELECT_COURSE );
                }
                break;

            case TOOTA_STATE.TS_SELECT_COURSE:
                break;
            case TOOTA_STATE.TS_SELECT_CONTROL:
                break;
            case TOOTA_STATE.TS_PITCHING:
                break;
            case TOOTA_STATE.TS_HITTING:
                // Runs every frame of HITTING: when defending and the hitter has not swung, or
                // under AI play, the manager's AI hitting is applied.
                if((!m_tootaMgr.IsAttack() && !m_tootaMgr.m_hitterControl.IsSwing()) || m_tootaMgr.m_aIPlay)
                    m_tootaMgr.SetAI_Hitting();
                break;
            case TOOTA_STATE.TS_RESULT:
                break;
        }

        m_tootaMgr.UpdateMoveCameraWorking();
    }
    //-----------------------------
    public void SetTootaState( TOOTA_STATE _state ) {
        // Here nowState already holds the state being entered, because base.SetState ran first;
        // entering any of these three states shows the view and reinitialises the ball.
        if ( nowState == TOOTA_STATE.TS_WAITING ||
        nowState == TOOTA_STATE.TS_PLAYER_INTRO ||
        nowState == TOOTA_STATE.TS_PITCHER_WAIT ) { // Wait 상태 종료될 때 공 표시
            m_tootaMgr.Show_TootaView();
            m_tootaMgr.m_tootaBallControl.InitBall(true);

            // 스윙연출중이었으면 상태를 강제로 돌려줍니다
            m_tootaMgr.m_hitterControl.m_swingAniPlay = false;
        }

        switch (nowState) {
            case TOOTA_STATE.TS_MENU: {
                    m_tootaMgr.ViewMenuNoneState();
                    break;
                }

            case TOOTA_STATE.TS_WAITING:
                tootaUIMgr.HideTootaUI();
                m_tootaMgr.m_pitcherControl.Init_Ani();
                m_tootaMgr.m_hitterControl.Init_Ani();

                // Chains at once into the intro, whose entry actions run inside this call before
                // it returns.
                SetState(TOOTA_STATE.TS_PLAYER_INTRO);
                break;

            case TOOTA_STATE.TS_PLAYER_INTRO:
                m_tootaMgr.SetHitterPrefab();
                m_tootaMgr.m_tootaBallControl.InitStrikeZonePos();

                m_tootaMgr.m_bHitTypePower = false;
                m_tootaMgr.m_bPitTypePower = false;

                // When defending, fielder 1 gets a zero catching position and animation 0.
                if (!m_tootaMgr.IsAttack())
                {
                    DefenceManager.GetInstance().m_fielder.m_stFielder[1].fam.SetCatchingPos(Vector3.zero);
                    DefenceManager.GetInstance().m_fielder.m_stFielder[1].fam.setCaterAnimation(0);
                }
                    break;

            case TOOTA_STATE.TS_PITCHER_WAIT:
                tootaUIMgr.ViewAutoTootaUI();
                if ( m_tootaMgr.IsAttack() ) {
                    m_tootaMgr.m_hitCourseDragStartFlag = false;
					tootaUIMgr.NoneActiveGaugeForMata();
                    m_tootaUIMgr.m_btn_Swing.SetActive(true);

                    // The hit-course marker sits 0.2 below the ball's end position, e.g. an end of
                    // (0, 1.0, 10) gives (0, 0.8, 10), which is also kept as its base position.
                    Vector3 newHitCourseObjectPos = new Vector3( m_tootaMgr.m_tootaBallControl.m_endPosition.x,
                        m_tootaMgr.m_tootaBallControl.m_endPosition.y - 0.2f,
                        m_tootaMgr.m_tootaBallControl.m_endPosition.z );

                    m_tootaMgr.m_hitCourseObject.transform.position = newHitCourseObjectPos;
                    m_tootaMgr.m_hitCourseBasePos = newHitCourseObjectPos;

                    // Under AI play the marker stays hidden; otherwise it is shown and
                    // SetHitCurFocus(false) is called.
                    if(m_tootaMgr.m_aIPlay)
                    {
                        m_tootaMgr.m_hitCourseObject.SetActive(false);
                    }
                    else
                    {
                        m_tootaMgr.m_hitCourseObject.SetActive(true);
                        m_tootaMgr.SetHitCurFocus(false);
                    }
                }
                else {
                    m_tootaMgr.m_pitCourseDragStartFlag = false;
					tootaUIMgr.NoneActiveGaugeForMagu();

                    m_tootaMgr.m_hitCourseObject.SetActive(false);
                }
                
                if (!m_tootaMgr.IsAttack())
                {
                    DefenceManager.GetInstance().m_fielder.m_stFielder[1].fam.SetCatchingPos(Vector3.zero);
                    DefenceManager.GetInstance().m_fielder.m_stFielder[1].fam.setCaterAnimation(0);
                }

                // Sets the delay TootaStateUpdate waits in PITCHER_WAIT before moving to
                // SELECT_COURSE.
                if ( m_tootaMgr.m_aIPlay ) {
                    m_tootaMgr.m_nextStateCallTime = 0.1f;
                }
                else if ( m_tootaMgr.IsAttack() ) {
                    m_tootaMgr.m_nextStateCallTime = 0.5f;
                }
                else {
                    m_tootaMgr.m_nextStateCallTime = 0.5f;
                }

                break;

            case TOOTA_STATE.TS_SELECT_COURSE:
                // A human defender with a non-origin control type gets the start position
                // adjusted, and the UI and runner minimap hidden.
                if ( !m_tootaMgr.IsAttack() && !m_tootaMgr.m_aIPlay && m_tootaMgr.m_pitchingControlType != GEnum.PITCHING_CONTROLTYPE.TYPE_ORIGIN ) {
                    m_tootaMgr.m_tootaBallControl.ModifyStartPosition();

                    tootaUIMgr.HideTootaUI();

                    DefenceManager.GetInstance().m_defenceUI.RunnerMinimapUI.SetActive(false);
                }

                // Attackers and AI defenders skip straight to control selection; a human defender
                // instead gets a 0.5 s camera move with the named callback and the strike zone
                // shown.
                if ( m_tootaMgr.IsAttack() || ( !m_tootaMgr.IsAttack() && m_tootaMgr.m_aIPlay ) ) {
                    SetState( TOOTA_STATE.TS_SELECT_CONTROL );
                }
                else {
                    m_tootaMgr.SetMoveCameraWorking(0.5f, new Vector3(0, 0.7f, 10), new Vector3(0, 1, 0), "SelectPitchingCursorCreate");
                    m_tootaMgr.m_strikeZoneObject.SetActive(true);
                }

                break;

            case TOOTA_STATE.TS_SELECT_CONTROL:
                // A human defender sets no ball here; AI play also clears the power-hit flag
                // first.
                if ( m_tootaMgr.m_aIPlay ) {
                    m_tootaMgr.m_bHitTypePower = false;
                    
                    m_tootaMgr.Set_PitchingBall();
                }
                else if ( m_tootaMgr.IsAttack() ) {
                    m_tootaMgr.Set_PitchingBall();
                }
                break;

            case TOOTA_STATE.TS_PITCHING:
                m_tootaMgr.m_bCallAddBatterIndex = false;
                if ( !m_tootaMgr.m_bHitTypePower && m_tootaMgr.IsAttack() ) {
                  tootaUIMgr.NoneActiveGaugeForMata();
                }
                break;

            case TOOTA_STATE.TS_HITTING:
                m_tootaMgr.SetAI_HittingType();
                break;

            // Entering RESULT resets the look-at weight, view and ball, then ends the result
            // through a delayed coroutine.
            case TOOTA_STATE.TS_RESULT:
                m_tootaMgr.m_hitterControl.InitLookAtWeight();
                m_tootaMgr.Show_TootaView();
                m_tootaMgr.m_tootaBallControl.InitBall(true);

                StartCoroutine(EndResultCoroutine());
                break;
        }
    }
    
  /// <summary>
  /// Waits 0.5 s, then calls EndResult; as a coroutine it lets SetState return first.
  /// </summary>
  IEnumerator EndResultCoroutine()
  {
    if(m_tootaMgr.m_bPitTypePower && !m_tootaMgr.IsAttack())
    {
      yield return new WaitForSeconds(0.5f);
    }
    else
    {
        yield return new WaitForSeconds(0.5f);
    }
    
    m_tootaMgr.EndResult ();
  }
  protected override void Quit ()
  {
    base.Quit ();
  }
}
