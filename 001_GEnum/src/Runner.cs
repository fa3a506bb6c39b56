/*
 * Moves up to four baserunners, the batter included, through a per-step state machine during a
 * play. Lower slots hold runners further around the bases, and the last live slot (m_runnerNum -
 * 1) is the batter. Bases are indexed downward: the batter starts at 4, the first base reached is
 * 3, and reaching 0 scores. SetRunner resets the slots before a pitch, and SetTargetBase decides
 * how far each runner goes whenever the defensive situation changes. UpdateRunner then calls
 * RunnerProc for every runner, which advances its state, moves pos and copies pos onto its
 * Transform. Runs are credited later, when arrivals set m_bScoreCheck and AddScoreCheck reports
 * them to DefenceManager.
 */
using UnityEngine;


public class Runner
{
    /// <summary>
    /// Each value selects one branch of RunnerProc's switch. State is only written through
    /// SetRunnerState, which also resets frame to 0, so entering any state restarts the counters
    /// that AddRunning, RunningDockOut, WalkingDockOut, None and OverRunReturnBreaking rely on.
    /// </summary>
    public enum State
    {
        None,				// 没有动作
        Running,			// 跑垒
        Sliding,			// 滑垒
        SlidingAfter,		// 滑垒后
        RunningDockOut,		// 退场
        WalkingDockOut,		// 步行退场
        WalkingBase,		// 步行垒上
        FoulBreaking,       // 撞墙
        FlyOutBaseLeading,  // 飞球出局垒导引
        FlyOutReturnBase,   // 飞球出局归垒
        UnderBaseWaiting,   // 低位待机
        RunningBaseLeading, // 跑垒垒导引
        AddRunning,         // 跑垒补间
        OverRunReturnBase,  // 跑垒溢出的归垒
        OverRunReturnBreaking,// 跑垒溢出返回
        HomerunCeremony,    // 全垒打回归式
        HBPRunning,         // 用球击中跑垒
    };
    /// <summary>
    /// Per-runner data kept in the m_stRunner array. Because it is a struct, every change here goes
    /// through m_stRunner[i].field; copying an element into a local and changing the local would
    /// leave the array untouched.
    /// </summary>
    public struct STRunner
    {
        public State state;
        public Transform runnerPrefab;											// かけ足プレハブ
        public Vector3 pos;
        public Vector3 prePos;
        public int targetBase;								// 次の移動先の塁
        public int nextBase;								// 移動先の塁
        public int currentBase;								// 現在の塁
        public int startBase;								// スタート時の塁
        /// <summary>
        /// RunnerProc sets this to 4 while a runner is moving or leading and to a base index on
        /// arrival, so 4 means the runner is not standing on any base. GetRunnerOnBase and
        /// SetTargetBase's fly-ball branch read it that way.
        /// </summary>
        public int onBase;									// 所持完成塁
        /// <summary>
        /// Step counter for the current state: SetRunnerState zeroes it, and several states
        /// increment it once per RunnerProc call to time their phases, such as 50 steps in
        /// AddRunning or 25 in RunningDockOut.
        /// </summary>
        public int frame;
        /// <summary>
        /// Delay before RunnerProc acts at all. Each call decrements it and returns while it is
        /// still 0 or more, and GetRunArriveFrame adds it to every arrival estimate.
        /// </summary>
        public int waitFrame;
        public int runningFrame;
        /// <summary>
        /// SetRunner allocates this with four entries, so only bases 0 to 3 may index it. Its
        /// values are compared against fixed thresholds: above 70 rounds a base, a magnitude under
        /// 50 allows a slide, above 20 allows braking, and SetTargetBase compares it with
        /// marginFrame.
        /// </summary>
        public int[] baseArriveRemindFrame;					// 各塁への到達後のフレーム数（Num-1）
        public Vector3 baseLeadingPos;
        /// <summary>
        /// Used in two ways: how far a pre-pitch lead walks out from currentBase in
        /// UpdateTootaRunner, and how far an overrun carries past currentBase before the runner
        /// turns back in RunningBaseLeading.
        /// </summary>
        public float baseLeadingDis;
        public Vector3 stealBaseLeadingPos;					// 盗塁目標リード位置
        public bool outFlag;									// アウトフラグ
        public bool deleteFlag;									// 消去フラグ
        public bool stealFlag;									// 盗塁フラグ
        public bool stealSucFlag;								// 盗塁成功フラグ
        /// <summary>
        /// Force-play flag that SetBPosOut recomputes after every acting RunnerProc call.
        /// </summary>
        public bool bPosOut;
        public bool circleRunFlag;								// 円弧走塁中フラグ
        public float angle;									// 走塁中角度
        public int keyBase;									// 標的塗
        public bool overRunFlag;								// オーバーラン中	誰か１人でも走ったらfalse
        /// <summary>
        /// AddScoreCheck sets this to 1 when it credits the run, which keeps a runner from scoring
        /// twice while m_bScoreCheck is raised repeatedly.
        /// </summary>
        public byte score;									// ホームに帰って来たら
        public RunnerAniManager ram;
        public bool stepFlag;
        /// <summary>
        /// Key passed to GameManager's speed and lead-distance lookups for the attacking team.
        /// </summary>
        public int hitNum;
        public int pitcherIndex;
        /// <summary>
        /// Distance covered per RunnerProc call at a full run. GetRunArriveFrame and the lead
        /// calculations also divide or multiply by it to convert between distance and steps.
        /// </summary>
        public float speed;
        /// <summary>
        /// SetRunner sets it to 4; OutRunner stores the batter's currentBase here when the batter
        /// is put out.
        /// </summary>
        public int finalBase;
        /// <summary>
        /// Fixed when a slide starts. SlidingProc moves toward this base rather than nextBase, so
        /// changes SetTargetBase makes to targetBase during the slide do not move its end point.
        /// </summary>
        public int slidingTargetBase;
    };
    /// <summary>
    /// Cached in the constructor; its foul, fence and bound information steers most of the
    /// targeting decisions below.
    /// </summary>
    private Ball ball;
    public int m_runnerNum;
    public bool m_bBunt;
    /// <summary>
    /// Raised when a runner reaches 0 or the batter finishes a leg or is put out. UpdateRunner then
    /// calls AddScoreCheck, which normally clears it.
    /// </summary>
    private bool m_bScoreCheck;
    /// <summary>
    /// Countdown used only while Time.timeScale is below 1, to decide when a full logic step is
    /// due; see UpdateRunner.
    /// </summary>
    private float time;
    public GameObject m_beforeLoadHitter;
    /// <summary>
    /// BeforeLoadHitterRunner deletes the previous preloaded object only while this is false; this
    /// class itself only ever sets it to false.
    /// </summary>
    private bool m_bUseBeforeLoadHitter;
    public GameObject HitterRunner;
    /// <summary>
    /// Slots run from lead runner to batter. SetTargetBase keeps each runner's target ahead of the
    /// runner after it, and DeleteRunner closes gaps by shifting, so only the first m_runnerNum
    /// entries are live.
    /// </summary>
    public STRunner[] m_stRunner = new STRunner[4];
    /// <summary>
    /// Caches DefenceManager's hit ball and starts the slow-motion countdown at one fixed step, so
    /// DefenceManager must already have m_hittingBall when this runs.
    /// </summary>
    public Runner()
    {
        ball = DefenceManager.GetInstance().m_hittingBall;
        time = Time.fixedDeltaTime;
    }

    /// <summary>
    /// For each runner in Running whose object is active, spawns the loaded effect at the runner's
    /// position at three times scale, destroys it after 0.8 seconds, and pulls pos 0.1 toward
    /// nextBase. Only pos changes here; the Transform follows on the next SetRunnerPos.
    /// </summary>
    public void KeyProc()
    {
        for(int i = 0;i < m_runnerNum;i++)
        {
            if(m_stRunner[i].state != State.Running)
            {
                continue;
            }
            if (!m_stRunner[i].runnerPrefab.gameObject.activeSelf)
            {
                continue;
            }
            GameObject bombPrefab;
            bombPrefab = GameObject.Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect("fxp_hit_100_miss"), m_stRunner[i].pos, Quaternion.identity);
            bombPrefab.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
            GameObject.Destroy(bombPrefab, 0.8f);
            m_stRunner[i].pos = Common.GetMoveTargetFrame(m_stRunner[i].pos, RunnerBasePos(m_stRunner[i].nextBase), 0.1f);
        }
    }
    /// <summary>
    /// Handles the walk-out of a pre-pitch lead. While a runner plays IdleToLead with bBaseLead
    /// still true, pos tracks the Transform. As soon as the horizontal distance from currentBase
    /// reaches baseLeadingDis, the lead is stopped and a random LowIdleType variant is picked.
    /// </summary>
    public void UpdateTootaRunner()
    {
        for (int i = 0; i < m_runnerNum; i++)
        {
            if (m_stRunner[i].ram.CurrentAniType() == RunnerAniType.IdleToLead && m_stRunner[i].ram.m_anim.GetBool("bBaseLead"))
            {
                m_stRunner[i].pos = m_stRunner[i].runnerPrefab.position;
                if (Common.DistanceXZ(m_stRunner[i].pos, RunnerBasePos(m_stRunner[i].currentBase)) >= m_stRunner[i].baseLeadingDis)
                {
                    m_stRunner[i].ram.SetParameter("bBaseLead", false);
                    m_stRunner[i].ram.SetParameter("LowIdleType", (float)Common.Rand(0, 2));
                }
            }
        }

    }
    /// <summary>
    /// At full speed every call runs RunnerProc for each runner. In slow motion the time countdown
    /// spreads one logic step over several calls. For example, with fixedDeltaTime 0.02 and
    /// deltaTime 0.005, three calls only interpolate the Transforms, and the fourth takes time to
    /// 0, refills it and runs a full step.
    /// </summary>
    public void UpdateRunner()
    {
        if (Time.timeScale < 1.0f)
        {
            time -= Time.deltaTime;

            if (time > 0.0f)
            {
                for (int i = 0; i < m_runnerNum; i++)
                {
                    UpdateRunnerPos(i);
                }
                return;
            }
            else
            {
                // Adding the remainder, which is zero or negative, keeps later steps on schedule;
                // for example, time at -0.003 becomes 0.017 instead of 0.02.
                time = Time.fixedDeltaTime + time;
            }         
        }

        for (int i = 0; i < m_runnerNum; i++)
        {
            RunnerProc(i);
        }
        // Runs after every runner has moved, so all arrivals from this step are counted together.
        // On a home run AddScoreCheck is not called here, and m_bScoreCheck stays raised.
        if(m_bScoreCheck && ball.m_ballCheckResult != Ball.FENCERELSULT.HomeRun)
        {
            AddScoreCheck();
        }
    }

    /// <summary>
    /// Slow-motion interpolation. It adds the last full step's displacement (pos - prePos), scaled
    /// by Time.timeScale, to the Transform; a step of 0.2 at timeScale 0.25 moves the Transform
    /// 0.05 per call. Nothing happens once the Transform already equals pos.
    /// </summary>
    public void UpdateRunnerPos(int r)
    {
        if (m_stRunner[r].runnerPrefab)
        {
            Vector3 currentPos = m_stRunner[r].runnerPrefab.position;
            Vector3 aimedPos = m_stRunner[r].pos;
            Vector3 prevPos = m_stRunner[r].prePos;

            if (currentPos != aimedPos)
            {
                m_stRunner[r].runnerPrefab.position = currentPos + (aimedPos - prevPos) * Time.timeScale;
            }
        }
    }

    /// <summary>
    /// Marks runner r out; deleteFlag later makes DeleteRunner remove the slot and keeps the runner
    /// out of target and run decisions.
    /// </summary>
    public void OutRunner(int r)
    {
        m_stRunner[r].outFlag = true;
        m_stRunner[r].deleteFlag = true;
        m_stRunner[r].frame = 0;
        // A runner still in the Run animation goes to AddRunning. Because deleteFlag is set, that
        // state brakes it for 50 steps and then sends it off the field, rather than stopping it
        // dead.
        if(m_stRunner[r].ram.CurrentAni(RunnerAniType.Run) > 0.0f)
        {
            SetRunnerState(State.AddRunning, r);
        }
        // An out on the batter ends the batter's part of the play, so a run check is requested and
        // the base the batter had reached is saved in finalBase.
        if(r == m_runnerNum - 1)
        {
            m_bScoreCheck = true;
            m_stRunner[r].finalBase = m_stRunner[r].currentBase;
        }

        // Reloads the stealer's speed from GameManager through SetRunnerSpeed.
        if(m_stRunner[r].stealFlag)
        {
            SetRunnerSpeed(r);
        }
    }

    /// <summary>
    /// One logic step for runner r: wait out waitFrame, run the branch for the current state, then
    /// refresh the force flag and push pos to the Transform. target starts as the nextBase
    /// position; WalkingBase replaces it, and AddRunning uses it as the point to face when walking
    /// back.
    /// </summary>
    public void RunnerProc(int r)
    {
        Vector3 target = RunnerBasePos(m_stRunner[r].nextBase);
        // The decrement comes before the test, so a waitFrame of 15 returns on 15 calls and acts
        // on the 16th. Waiting calls also skip SetBPosOut and SetRunnerPos at the end.
        m_stRunner[r].waitFrame--;
        
        if (m_stRunner[r].waitFrame >= 0)
        {
            return;
        }
        // Holding it at 0 stops it from falling further on every step; a negative value would
        // shorten every estimate from GetRunArriveFrame.
        m_stRunner[r].waitFrame = 0;
        switch (m_stRunner[r].state)
        {
            // Moves to baseLeadingPos with braking. Once standing, the runner faces the expected
            // catch point and drops into Idle after animation frame 35.
            case State.FlyOutBaseLeading:
                {
                    RunStep step = RunningProc(r, m_stRunner[r].baseLeadingPos, true);
					if(step == RunStep.StandPlay || step == RunStep.Standing)
                    {
						Fielder.stCatchAniInfo catchInfo = DefenceManager.GetInstance().m_fielder.CheckCatchInfo();
                        SetTargetAngle(catchInfo.cbPos, r);

						if (m_stRunner[r].ram.m_aniFrame>35)
						{
							PlayAnimation(RunnerAniType.Idle, 0, r);
						}
					}
                }
                break;
            // Turns a runner around after an overrun. The first call starts TurnToRun with a speed
            // set by distance. Later calls count frame up to turnFrames and then hand over to
            // OverRunReturnBase.
            case State.OverRunReturnBreaking:
                {
                    if(m_stRunner[r].ram.CurrentAniType() == RunnerAniType.TurnToRun)
                    {
                        float turnSpeed = m_stRunner[r].ram.m_anim.GetFloat("TurnSpeed");
                        // Faster turns end sooner: TurnSpeed 0 waits 31 frames, and 1 waits 31 -
                        // 12 = 19.
                        int turnFrames = 31 - (int)(12 * turnSpeed);
                        if (m_stRunner[r].frame > turnFrames)
                        {
                            SetRunnerState(State.OverRunReturnBase,r);
                        }
						m_stRunner[r].frame++;
                    }
                    else 
                    {
                        float turnSpeed = 0.0F;
                        // The closer the runner is to currentBase, the faster it turns. At 10
                        // units or more the speed is 0; at 4 units it is (10 - 4) × 0.1 = 0.6,
                        // which later gives turnFrames 31 - 7 = 24.
                        float dis = Common.DistanceXZ(RunnerBasePos(m_stRunner[r].currentBase), m_stRunner[r].pos);
                        if (dis > 10)
                        {
                            turnSpeed = 0;
                        }
                        else
                        {
                            turnSpeed = (10-dis) * 0.1F;
                        }     
                        PlayAnimation(RunnerAniType.TurnToRun, turnSpeed, r);
                    }
                }
                break;
            case State.OverRunReturnBase:
                {
                    // Runs back to currentBase with braking; on stopping, the runner is standing
                    // on that base again.
                    RunStep step = RunningProc(r, RunnerBasePos(m_stRunner[r].currentBase), true);
                    if (step == RunStep.StandPlay || step == RunStep.Standing)
                    {
                        SetRunnerState(State.None, r);
                        m_stRunner[r].onBase = m_stRunner[r].currentBase;
                    }
                }
                break;
            case State.FlyOutReturnBase:
                {
                    // Tag-up return to startBase. On arrival the steal is cancelled and the runner
                    // stands on startBase in UnderBaseWaiting.
                    RunStep step = RunningProc(r, RunnerBasePos(m_stRunner[r].startBase), true);
                    if (step == RunStep.StandPlay || step == RunStep.Standing)
                    {
                        m_stRunner[r].stealFlag = false;
                        SetRunnerState(State.UnderBaseWaiting, r);
                        m_stRunner[r].onBase = m_stRunner[r].startBase;
                    }
                }
                break;
            // Keeps facing whoever has the ball. When m_ballWho is 10, no fielder entry is read
            // and the ball's current position is faced instead.
            case State.UnderBaseWaiting:
                {

                    if (DefenceManager.GetInstance().m_fielder.m_ballWho != 10)
					{
						SetTargetAngle(DefenceManager.GetInstance().m_fielder.m_stFielder[DefenceManager.GetInstance().m_fielder.m_ballWho].pos, r);
                    }
                    else
                    {
						SetTargetAngle(ball.GetCurrPos3(), r);
                    }                 	
                }
                break;
            // Carries an overrun past the base just reached. The runner keeps heading for
            // currentBase - 1 until it is baseLeadingDis - 2 from currentBase, then turns back;
            // with baseLeadingDis 5 it turns at 3 units.
            case State.RunningBaseLeading:
                {
                    m_stRunner[r].onBase = 4;
                    float dis = Common.DistanceXZ(m_stRunner[r].pos, RunnerBasePos(m_stRunner[r].currentBase));
                    if(dis < (m_stRunner[r].baseLeadingDis - 2.0f))
                    {
                        BaseRunningProc(r,RunnerBasePos(m_stRunner[r].currentBase-1),m_stRunner[r].currentBase-1, m_stRunner[r].currentBase - 1);
                    }
                    else
                    {
                        SetRunnerState(State.OverRunReturnBreaking, r);
                    }   
                }
                break;
            // Forced advance on a walk or hit-by-pitch at a fixed 0.08 per step with Run animation
            // speed 4. Arrival uses Unity's Vector3 ==, which compares within a small tolerance. A
            // runner arriving at 0 is flagged for removal and triggers a run check.
            case State.HBPRunning:
                if (m_stRunner[r].pos == RunnerBasePos(m_stRunner[r].targetBase))
                {
                    SetRunnerState(State.None, r);
                    PlayAnimation(RunnerAniType.Idle, 4.0f , r);
                    m_stRunner[r].onBase = m_stRunner[r].targetBase;
                    m_stRunner[r].currentBase = m_stRunner[r].targetBase;
                    if (m_stRunner[r].onBase == 0)
                    {
                        m_stRunner[r].deleteFlag = true;
                        m_bScoreCheck = true;
                    }
                }
                else
                {
                    PlayAnimation(RunnerAniType.Run, 4.0f, r);
                    float angle = Common.Angle(RunnerBasePos(m_stRunner[r].targetBase).x - m_stRunner[r].pos.x, RunnerBasePos(m_stRunner[r].targetBase).z - m_stRunner[r].pos.z);
                    SetAngle(angle, r);
                    m_stRunner[r].pos = Common.GetMoveTargetFrame(m_stRunner[r].pos, RunnerBasePos(m_stRunner[r].targetBase), 0.08f);
                }
                break;
            // Runs a single braking step, then the runner walks back: targetBase is reset to
            // currentBase, and WalkingBase takes over from the next call.
            case State.FoulBreaking:
                BreakingProc(r);
                m_stRunner[r].targetBase = m_stRunner[r].currentBase;
                SetRunnerState(State.WalkingBase, r);
                break;
            // The batter walks back to the fixed RunnerHitterPos and other runners to startBase;
            // once there, the runner returns to None.
            case State.WalkingBase:
                if (r == m_runnerNum - 1)
                {
                    target = RunnerHitterPos(r);
                }
                else
                {
                    target = RunnerBasePos(m_stRunner[r].startBase);
                }
                if(WalkingProc(r, target) == RunStep.StandPlay)
                {
                    SetRunnerState(State.None, r);
                }
                break;
            // Slides toward slidingTargetBase; SlidingProc also detects the end of the slide and
            // switches to SlidingAfter.
            case State.Sliding:
                {
                    m_stRunner[r].onBase = 4;
                    SlidingProc(r, RunnerBasePos(m_stRunner[r].slidingTargetBase));
                }
                break;
            // Main base-running step. targetBase 4 means the runner has no base to go to, so the
            // else branch either sends it off the field (if out or removed) or idles it.
            case State.Running:
                {
                    m_stRunner[r].onBase = 4;
                    if (m_stRunner[r].targetBase != 4)
                    {
                        if (m_stRunner[r].state == State.Running)
                        {
                            BaseRunningProc(r, target, m_stRunner[r].targetBase, m_stRunner[r].nextBase);
                            
                            // A slide is only considered on a live play with fewer than 3 outs,
                            // with no ground-rule double, walk, hit-by-pitch or home run, and when
                            // this leg ends at the runner's final target.
                            if (GameManager.GetInstance().m_outCount < 3 &&
                                ball.m_ballCheckResult != Ball.FENCERELSULT.GroundRuleDouble &&
                                DefenceManager.GetInstance().m_status != DefenceManager.Status.HitByPitched &&
                                DefenceManager.GetInstance().m_status != DefenceManager.Status.FourBalls &&
                                ball.m_ballCheckResult != Ball.FENCERELSULT.HomeRun &&
                                m_stRunner[r].state == State.Running &&
                                m_stRunner[r].currentBase != 4 &&
                                m_stRunner[r].targetBase == m_stRunner[r].nextBase)
                            {
                                // The play at the base must be close, with an arrival margin under
                                // 50 frames either way, or the play must be a steal.
                                if (Mathf.Abs(m_stRunner[r].baseArriveRemindFrame[m_stRunner[r].targetBase]) < 50 ||
                                    DefenceManager.GetInstance().m_status == DefenceManager.Status.Steal)
                                {                                
                                    // The slide starts when the estimated arrival is 18 to 32
                                    // steps away. For example, with speed 0.2 and no wait, 5 units
                                    // to go gives 25 steps, so the runner starts sliding.
                                    if (GetRunArriveFrame(r, m_stRunner[r].targetBase) <= 32 && GetRunArriveFrame(r, m_stRunner[r].targetBase) >= 18)
                                    {
                                        m_stRunner[r].slidingTargetBase = m_stRunner[r].targetBase;
                                        SetRunnerState(State.Sliding, r); 
                                    }
                                }
                            }
                            
                        }

                        // Arrival test: within 0.15 of the unbent base position. A batter running
                        // straight from 4 to index 3 instead counts from 0.4, which lets it run
                        // through that base.
                        if (Common.DistanceXZ(m_stRunner[r].pos, target) <= 0.15f ||
                            (m_stRunner[r].currentBase == 4 && 
                            m_stRunner[r].targetBase == 3 &&
                            !m_stRunner[r].circleRunFlag &&
                            Common.DistanceXZ(m_stRunner[r].pos,RunnerBasePos(m_stRunner[r].targetBase)) < 0.4f))
                        {
                            // Stop-or-continue decisions happen only at the final base of the leg;
                            // at an intermediate base the runner just moves on to the next leg
                            // below.
                            if (m_stRunner[r].targetBase == m_stRunner[r].nextBase)
                            {
                                // A runner that is rounding bases and has more than 70 frames of
                                // margin at the next base turns this arrival into an overrun lead
                                // instead of stopping.
                                if (m_stRunner[r].currentBase > m_stRunner[r].targetBase &&
                                        m_stRunner[r].nextBase > 0 &&
                                        m_stRunner[r].baseArriveRemindFrame[m_stRunner[r].nextBase] > 70 && m_stRunner[r].circleRunFlag &&
                                        m_stRunner[r].state != State.Sliding)
                                {
                                    // The lead distance is a third of the margin frames × speed ×
                                    // 0.7, clamped to 3..10. A margin of 90 with speed 0.2 gives
                                    // 29 frames and 4.06 units; with speed 0.1 it gives 2.03,
                                    // which is raised to 3.
                                    int diffFrames = (int)(m_stRunner[r].baseArriveRemindFrame[m_stRunner[r].nextBase] * 0.33f);
                                    float dist =  diffFrames * GetRunnerSpeed(r) * 0.7f;
                                    if (dist > 10.0f)
                                    {
                                        dist = 10.0f;
                                    }
                                    if (dist < 3.0f)
                                    {
                                        dist = 3.0f;
                                    }
                                    m_stRunner[r].baseLeadingDis = dist;
                                    SetRunnerState(State.RunningBaseLeading, r);
                                    m_stRunner[r].overRunFlag = true;
                                }
                                else
                                {
                                    // Otherwise the runner stands on nextBase. A batter who
                                    // reached index 3 in a straight line switches to AddRunning to
                                    // run through, but still counts as on 3.
                                    m_stRunner[r].onBase = m_stRunner[r].nextBase;
                                    if (m_stRunner[r].currentBase == 4 && m_stRunner[r].targetBase == 3)
                                    {
                                        SetRunnerState(State.AddRunning, r);
                                        m_stRunner[r].onBase = 3;
                                    }
                                    else if (m_stRunner[r].onBase == 0)
                                    {
                                        // Reaching 0: the runner is flagged for removal unless the
                                        // ball is in foul territory. It keeps braking if still in
                                        // the Run animation, otherwise it walks to the exit point.
                                        if (!ball.m_bFoulAngle)
                                        {
                                            m_stRunner[r].deleteFlag = true;
                                        }
                                        if (m_stRunner[r].ram.CurrentAni(RunnerAniType.Run) > 0.0f)
                                        {
                                            SetRunnerState(State.AddRunning, r);
                                        }
                                        else
                                        {
                                            SetRunnerState(State.WalkingDockOut, r);
                                        }
                                    }
                                    else if (m_stRunner[r].state == State.Running)
                                    {
                                        SetRunnerState(State.None, r);
                                    }
                                    else if (m_stRunner[r].state == State.Sliding)
                                    {
                                        // Reached when a slide started earlier in this same call.
                                        SetRunnerState(State.SlidingAfter, r);
                                    }
                                }
                            }
                            
                            // The batter's arrival, or any runner reaching 0, requests a run check
                            // unless the runner is out or the ball is in foul territory.
                            if (r == m_runnerNum - 1 || m_stRunner[r].onBase == 0)
                            {
                                if (!m_stRunner[r].outFlag && !ball.m_bFoulAngle)
                                {
                                    m_bScoreCheck = true;
                                }
                            }
                            if(m_stRunner[r].stealFlag)
                            {
                                SetRunnerSpeed(r);
                            }
                            // currentBase moves on even when the runner continues, and SetNextBase
                            // picks the next leg; this is how a multi-base target is covered one
                            // base at a time.
                            m_stRunner[r].currentBase = m_stRunner[r].nextBase;
                            SetNextBase(r);
                            if (m_stRunner[r].state == State.Sliding)
                            {
								SetRunnerState(State.SlidingAfter, r);
                            }
                        }
                    }
                    else
                    {
                        // With no base to reach, runners that are out or removed leave the field
                        // at a run, and the rest just idle.
                        if (m_stRunner[r].outFlag || m_stRunner[r].deleteFlag)
                        {
                            SetRunnerState(State.RunningDockOut, r);
                        }
                        else
                        {
                            SetRunnerState(State.None, r);
                        }
                    }
                }
                break;
            // Waits for the Sliding_After animation. When it ends, a runner that is out, at 0, or
            // caught by an AttackRotation or GameResult scene change randomly holds its pose or
            // runs off. A runner with a new target resumes Running, and any other runner randomly
            // holds or returns to None.
            case State.SlidingAfter:
                {
                    if (m_stRunner[r].ram.CurrentAniType() == RunnerAniType.Sliding_After)
                    {
                        AnimatorStateInfo st = m_stRunner[r].ram.m_anim.GetCurrentAnimatorStateInfo(0);
                        if (st.IsName("Sliding_After"))
                        {
                            if (m_stRunner[r].ram.IsAniEnd(m_stRunner[r].ram.CurrentAniType()))
                            {
                                if (m_stRunner[r].outFlag || m_stRunner[r].currentBase == 0 ||
                                    (DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.SceneChange  &&
                                    (DefenceManager.GetInstance().m_fielder.m_sceneChangeType == Fielder.SceneChangeType.AttackRotation ||
                                    DefenceManager.GetInstance().m_fielder.m_sceneChangeType == Fielder.SceneChangeType.GameResult)))
                                {
                                    if (Common.RandRatio(50))
                                    {
                                        m_stRunner[r].ram.SetParameter("SlidingAfterIdleType", 0.0f);
                                    }
                                    else
                                    {
                                        SetRunnerState(State.RunningDockOut, r);
                                    }
                                }
                                else if (!m_stRunner[r].outFlag && m_stRunner[r].targetBase != m_stRunner[r].currentBase)
                                {
                                    SetRunnerState(State.Running, r);
                                }
                                else
                                {
                                    if (Common.RandRatio(50))
                                    {
                                        m_stRunner[r].ram.SetParameter("SlidingAfterIdleType", 0.0f);
                                    }
                                    else
                                    {
                                        SetRunnerState(State.None, r);
                                    }
                                }
                            }
                        }
                        else if(st.IsName("Idle"))
                        {
                            SetRunnerState(State.None, r);
                        }
                    }
                    else
                    {
                        // The first call in this state starts Sliding_After with the same
                        // SlidingType variant the slide used.
                        float slidingType = m_stRunner[r].ram.m_anim.GetFloat("SlidingType");                   
                        PlayAnimation(RunnerAniType.Sliding_After, slidingType, r);
                    }
                }
                break;
            // The ceremony state lasts one step and then becomes RunningDockOut.
            case State.HomerunCeremony:
                {
                    SetRunnerState(State.RunningDockOut, r);
                }
                break;
            // Idle. Every third step the runner checks its facing toward the ball holder, or
            // toward the ball when m_ballWho is 10, and turns only when more than 45 degrees off,
            // so small movements of the target cause no turning.
            case State.None:
                {
                    Transform lookTarget = null;
                    if (DefenceManager.GetInstance().m_fielder.m_ballWho != 10)
                    {
                        lookTarget = DefenceManager.GetInstance().m_fielder.m_stFielder[DefenceManager.GetInstance().m_fielder.m_ballWho].fielderPrefab;
                    }
                    else
                    {
                        lookTarget = ball.m_ballObj;
                    }

                    if (m_stRunner[r].frame % 3 == 0)
                    {
                        int targetAngle = (int)Common.Angle(lookTarget.position.x - m_stRunner[r].pos.x, lookTarget.position.z - m_stRunner[r].pos.z);
                        float diffAngle = Common.DiffAngle(m_stRunner[r].angle, targetAngle);
                        if (Mathf.Abs(diffAngle) > 45.0f)
                        {
                            SetAngle(targetAngle, r);
                        }
                        PlayAnimation(RunnerAniType.Idle, 0.0f, r);
                    }
                    m_stRunner[r].frame++;
                }
                break;
            // Run-through after passing a base. For the first 50 steps a rounding or removed
            // runner brakes, and any other runner starts TurnToWalk at step 0. After that the
            // runner leaves the field, resumes running, or walks back to currentBase.
            case State.AddRunning:
                {
                    if (m_stRunner[r].frame > 50)
                    {
                        if (m_stRunner[r].deleteFlag)
                        {
                            SetRunnerState(State.RunningDockOut, r);
                        }
                        else if (m_stRunner[r].circleRunFlag)
                        {
                            SetRunnerState(State.Running, r);
                        }
                        else
                        {
                            // Walking back: targetBase returns to currentBase, and the runner
                            // faces target, the nextBase position read at the top of RunnerProc.
                            m_stRunner[r].targetBase = m_stRunner[r].currentBase;
                            SetRunnerState(State.WalkingBase, r);
                            float ang = Common.Angle(target.x - m_stRunner[r].pos.x, target.z - m_stRunner[r].pos.z);
                            SetAngle(ang, r);
                        }
                    }
                    else if (m_stRunner[r].circleRunFlag || m_stRunner[r].deleteFlag)
                    {
                        BreakingProc(r);
                    }
                    else if(m_stRunner[r].frame == 0)
                    {
                        PlayAnimation(RunnerAniType.TurnToWalk, 0.0f, r);
                    }
                    m_stRunner[r].frame++;
                }
                break;
            // For 25 steps a runner still in the Run animation brakes; afterwards it runs to the
            // attacking side's exit point at spdStep 1, which is 0.08 per step.
            case State.RunningDockOut:
                {
                    if (m_stRunner[r].frame < 25)
                    {
                        if (m_stRunner[r].ram.CurrentAniType() == RunnerAniType.Run)
                        {
                            BreakingProc(r);
                        }
                    }
                    else
                    {
                        RunningProc(r, BallPark.m_dockOutPos[(int)GameManager.GetInstance().GetHomeAwayAttack()], true, 1);
                    }
                    m_stRunner[r].frame++;
                }
                break;
            // Stands for the first 10 steps, then walks to the attacking side's exit point.
            case State.WalkingDockOut:
                {
                    if (m_stRunner[r].frame < 10)
                    {
                    }
                    else
                    {
                        WalkingProc(r, BallPark.m_dockOutPos[(int)GameManager.GetInstance().GetHomeAwayAttack()]);
                    }
                    m_stRunner[r].frame++;
                }
                break;
        }
        
        // After every state the force flag is refreshed. During turn animations pos is taken from
        // the Transform, so the SetRunnerPos that follows writes back the Transform's own position
        // instead of moving it.
        SetBPosOut(r);
        if (m_stRunner[r].ram.CurrentAniType() == RunnerAniType.TurnToWalk || m_stRunner[r].ram.CurrentAniType() == RunnerAniType.TurnToRun)
        {
            m_stRunner[r].pos = m_stRunner[r].runnerPrefab.position;
        }
        SetRunnerPos(r);
    }
    /// <summary>
    /// Sets up the home run ceremony. The batter slot is placed at the origin facing -45 degrees
    /// and put in HomerunCeremony, every other runner's object is hidden, and fielder 1's pos is
    /// set to a fixed point.
    /// </summary>
    public void SetHomerunCeremony()
    {
        for (int i = 0; i < m_runnerNum; i++)
        {
            if (i == m_runnerNum - 1)
            {
                SetAngle(-45.0f, i);

                m_stRunner[i].pos = Vector3.zero;
                m_stRunner[i].runnerPrefab.position = Vector3.zero;
                SetRunnerState(State.HomerunCeremony, i);
            }
            else
            {
                m_stRunner[i].runnerPrefab.gameObject.SetActive(false);
            }
        }
        DefenceManager.GetInstance().m_fielder.m_stFielder[1].pos = new Vector3(-0.5f, 0.0f, -5.0f);
         
    }
    /// <summary>
    /// Force-play flag. During a pick-off or steal it is cleared; during Hitting it is set when the
    /// runner must advance; in other statuses it is left unchanged. The batter going from 4 to 3 is
    /// always forced. A runner going to 2, 1 or 0 is forced when more than 1, 2 or 3 live runners
    /// (itself included) remain from its slot to the batter. For example, a runner going from 2 to
    /// 1 with one runner behind it and the batter gives a count of 3, which is above 2.
    /// </summary>
    void SetBPosOut(int r)
    {
        if (DefenceManager.GetInstance().m_status == DefenceManager.Status.PickOff ||
            DefenceManager.GetInstance().m_status == DefenceManager.Status.Steal)
        {
            m_stRunner[r].bPosOut = false;
            return;
        }
        else if (DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting)
        {
            int liveRunnerCount = CheckingFullBase(r);
            if (m_stRunner[r].nextBase == 3 && m_stRunner[r].currentBase == 4)
            {
                m_stRunner[r].bPosOut = true;
                return;
            }
            else if (m_stRunner[r].nextBase == 2 && m_stRunner[r].currentBase == 3 && liveRunnerCount > 1)
            {
                m_stRunner[r].bPosOut = true;
                return;
            }
            else if (m_stRunner[r].nextBase == 1 && m_stRunner[r].currentBase == 2 && liveRunnerCount > 2)
            {
                m_stRunner[r].bPosOut = true;
                return;
            }
            else if (m_stRunner[r].nextBase == 0 && m_stRunner[r].currentBase == 1 && liveRunnerCount > 3)
            {
                m_stRunner[r].bPosOut = true;
                return;
            } 
            else
            {
                m_stRunner[r].bPosOut = false;
            }
        }
    }
    /// <summary>
    /// Counts live runners from slot r to the batter, that is, this runner and everyone behind it.
    /// </summary>
    int CheckingFullBase(int r)
    {
        int count = 0;
        for(int i = r;i < m_runnerNum;i++)
        {
            if(!m_stRunner[i].outFlag && !m_stRunner[i].deleteFlag)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Pins pos to ground height and records where the Transform was before the write as prePos,
    /// which gives UpdateRunnerPos the last step's displacement. In slow motion the Transform is
    /// left for UpdateRunnerPos to move.
    /// </summary>
    public void SetRunnerPos(int r)
    {
        if (m_stRunner[r].runnerPrefab)
        {
            m_stRunner[r].pos.y = BallPark.BALLPARK_BOTTOM_H;
            m_stRunner[r].prePos = m_stRunner[r].runnerPrefab.position;
            if (Time.timeScale >= 1.0f)
            {
                m_stRunner[r].runnerPrefab.position = m_stRunner[r].pos;
            }
        }
    }

    public float GetRunnerSpeed(int n)
    {
        return m_stRunner[n].speed;
    }
    /// <summary>
    /// The batter slot uses GameManager's hitter speed and other slots its runner speed; both are
    /// looked up by hitNum for the attacking team.
    /// </summary>
    public void SetRunnerSpeed(int n)
    {

        if (n == m_runnerNum - 1)
        {
            m_stRunner[n].speed = GameManager.GetInstance().GetHitterSpeed(GameManager.GetInstance().GetAttackTeam(), m_stRunner[n].hitNum);
        }
        else
        {
            m_stRunner[n].speed = GameManager.GetInstance().GetRunnerSpeed(GameManager.GetInstance().GetAttackTeam(), m_stRunner[n].hitNum);
        }
    }

    /// <summary>
    /// Writes the same keyBase into every live slot.
    /// </summary>
    public void SetTargetKeyBase(int b)
    {
        for (int i = 0; i < m_runnerNum; i++)
        {
            m_stRunner[i].keyBase = b;    
        }        
    }

    /// <summary>
    /// Recomputes every runner's targetBase and nextBase, taking the first matching case in order:
    /// pick-off or steal with no cover miss, home run, ground-rule double, walk or hit-by-pitch,
    /// and finally normal batted-ball handling. This may also change states, so call it whenever
    /// the defensive situation changes.
    /// </summary>
    public void SetTargetBase()
    {
        if (DefenceManager.GetInstance().m_status == DefenceManager.Status.PickOff &&
            DefenceManager.GetInstance().m_fielder.m_baseCoverMissCount == 0)
        {
            // Stealing runners aim one base past startBase and the others return to it. Runners
            // who are not already running or sliding are set running, while the batter slot stays
            // at 4.
            for (int i = 0; i < m_runnerNum; i++)
            {
                if (m_stRunner[i].startBase == 4)
                {
                    m_stRunner[i].targetBase = m_stRunner[i].startBase;
                    m_stRunner[i].currentBase = m_stRunner[i].startBase;
                }
                else
                {
                    if (m_stRunner[i].stealFlag)
                    {
                        m_stRunner[i].targetBase = m_stRunner[i].startBase - 1;
                    }
                    else
                    {
                        m_stRunner[i].targetBase = m_stRunner[i].startBase;
                    }
                    if (m_stRunner[i].state != State.Running && m_stRunner[i].state != State.Sliding && m_stRunner[i].state != State.SlidingAfter)
                    {
                        SetRunnerState(State.Running, i);
                    }
                }

                SetNextBase(i);
            }
        }
        else if (DefenceManager.GetInstance().m_status == DefenceManager.Status.Steal &&
            DefenceManager.GetInstance().m_fielder.m_baseCoverMissCount == 0)
        {
            // Same rules as the pick-off case, applied during a steal.
            for (int i = 0; i < m_runnerNum; i++)
            {
                if (m_stRunner[i].startBase == 4)
                {
                    m_stRunner[i].targetBase = m_stRunner[i].startBase;
                    m_stRunner[i].currentBase = m_stRunner[i].startBase;
                }
                else
                {
                    if (m_stRunner[i].stealFlag)
                    {
                        m_stRunner[i].targetBase = m_stRunner[i].startBase - 1;
                    }
                    else
                    {
                        m_stRunner[i].targetBase = m_stRunner[i].startBase;
                    }
                    if (m_stRunner[i].state != State.Running && m_stRunner[i].state != State.Sliding && m_stRunner[i].state != State.SlidingAfter)
                    {
                        SetRunnerState(State.Running, i);
                    }
                }

                SetNextBase(i);
            }
        }
        else if (ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun)
        {
            // Home run: every runner heads for 0 and is set running, which also restarts any
            // runner that was sliding.
            for (int i = 0; i < m_runnerNum; i++)
            {
                m_stRunner[i].targetBase = 0;
                SetRunnerState(State.Running, i);
                SetNextBase(i);
            }
        }
        else if (ball.m_ballCheckResult == Ball.FENCERELSULT.GroundRuleDouble)
        {
            for (int i = 0; i < m_runnerNum; i++)
            {
                // Each runner moves two bases from its start, never past 0: a start of 3 gives 1,
                // and a start of 1 gives 0.
                m_stRunner[i].targetBase = m_stRunner[i].startBase - 2;
                if (m_stRunner[i].targetBase < 0)
                {
                    m_stRunner[i].targetBase = 0;
                }
                if (m_stRunner[i].state != State.Running && m_stRunner[i].state != State.Sliding && m_stRunner[i].state != State.SlidingAfter)
                {
                    SetRunnerState(State.Running, i);
                }
                SetNextBase(i);
            }
        }
        else if (DefenceManager.GetInstance().m_status == DefenceManager.Status.HitByPitched ||
            DefenceManager.GetInstance().m_status == DefenceManager.Status.FourBalls)
        {
            // Forced advance. Walking back from the batter, a runner moves one base only if it
            // started beyond minBase, and each move lowers minBase. With runners on 1 and 3 plus
            // the batter: the batter goes 4→3 (minBase 2), the runner on 3 goes to 2 (minBase 1),
            // and the runner on 1 stays because 1 > 1 fails.
            int minBase = 3;
            for (int i = m_runnerNum - 1; i >= 0;i-- )
            {
                if(m_stRunner[i].startBase > minBase)
                {
                    m_stRunner[i].targetBase = m_stRunner[i].startBase - 1;
                    SetRunnerState(State.HBPRunning, i);
                    minBase--;
                }
                else
                {
                    m_stRunner[i].targetBase = m_stRunner[i].startBase;
                    SetRunnerState(State.WalkingBase, i);
                }
            }
        }
        else
        {
            // A batted ball that IsHitRun rejects while fielders are idle: runners hold, or go
            // back to tag up on a foul ball expected to be caught before it bounces. The batter is
            // held for 20 steps.
            if (DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting &&
                !IsHitRun() && DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.None &&
                DefenceManager.GetInstance().m_fielder.m_tempState == Fielder.State.None)
            {
                for (int i = 0; i < m_runnerNum; i++)
                {
                    if (ball.m_bFoulAngle)
                    {
                        if (DefenceManager.GetInstance().m_fielder.CheckCatchInfo().cbFrame <= ball.m_boundFrame)
                        {
                            SetRunnerState(State.FlyOutReturnBase,i);
                            continue;
                        }
                    }
                    SetRunnerState(State.None,i);
                }
                m_stRunner[m_runnerNum - 1].waitFrame = 20;
                return;
            }

            // Normal play: each live runner first picks its own target, then the passes below
            // resolve clashes between neighbouring runners.
            for (int i = 0; i < m_runnerNum; i++)
            {
                if (!m_stRunner[i].outFlag && !m_stRunner[i].deleteFlag)
                {
                    SetTargetBase(i, GetRunnerSpeed(i));
                }
            }
            // A live batter still on 4 whose target stayed 4 is sent to index 3 at least.
            if (m_runnerNum > 0 && !m_stRunner[m_runnerNum - 1].deleteFlag &&!m_stRunner[m_runnerNum - 1].outFlag && 
                m_stRunner[m_runnerNum - 1].currentBase == 4 && 
                m_stRunner[m_runnerNum - 1].targetBase == 4)
            {
                m_stRunner[m_runnerNum - 1].targetBase = 3;
            }

            // With OUT_MAX - 1 outs or more, any live runner still targeting 4 is moved to one
            // base past currentBase, but not past 0.
            if(GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX - 1)
            {
                for (int i = m_runnerNum - 1; i >= 0; i--)
                {
                    if (!m_stRunner[i].deleteFlag && !m_stRunner[i].outFlag && m_stRunner[i].targetBase == 4)
                    {
                        m_stRunner[i].targetBase = m_stRunner[i].currentBase - 1;
                        if (m_stRunner[i].targetBase < 0)
                        {
                            m_stRunner[i].targetBase = 0;
                        }
                    }
                }
            }

            // Front to back: a trailing runner whose target would reach or pass the target of the
            // runner ahead is set one base behind it. For example, if both target 2, the trailing
            // runner targets 3. This is skipped when the trailing target is 3 or more or when the
            // runner ahead is heading for 0.
            for(int i = 0;i < m_runnerNum;i++)
            {
                if (!m_stRunner[i].deleteFlag && !m_stRunner[i].outFlag && m_stRunner[i].targetBase < 3 && i > 0
                    && !m_stRunner[i-1].deleteFlag && !m_stRunner[i-1].outFlag && m_stRunner[i-1].targetBase != 0 && 
                    m_stRunner[i-1].targetBase >= m_stRunner[i].targetBase)
                {
                    m_stRunner[i].targetBase = m_stRunner[i - 1].targetBase + 1;
                }
            }

            // Back to front: a leading runner that would not be ahead of the runner behind it is
            // pushed to one base ahead of that runner, but not past 0. A runner turning back from
            // an overrun that now has to advance past currentBase resumes Running.
            if (m_runnerNum > 1)
            {
                for (int i = m_runnerNum - 2; i >= 0; i--)
                {
                    if (m_stRunner[i].targetBase >= m_stRunner[i + 1].targetBase && 
                        !m_stRunner[i].outFlag && 
                        !m_stRunner[i + 1].outFlag)
                    {
                        m_stRunner[i].targetBase = m_stRunner[i + 1].targetBase - 1;
                        if (m_stRunner[i].targetBase < 0)
                        {
                            m_stRunner[i].targetBase = 0;
                        }
                        if(m_stRunner[i].targetBase < m_stRunner[i].currentBase && m_stRunner[i].state == State.OverRunReturnBreaking)
                        {
                            SetRunnerState(State.Running, i);
                        }
                    }
                }
            }
			Fielder.stCatchAniInfo catchInfo = DefenceManager.GetInstance().m_fielder.CheckCatchInfo();
            // An airborne ball with no fielder holding it, expected to be caught before it
            // bounces, on a hit with fewer than OUT_MAX - 1 outs: each live runner off its base
            // reacts according to the base it started from.
            if(DefenceManager.GetInstance().m_fielder.m_ballWho == 10 &&
               DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.None &&
               DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting &&
               GameManager.GetInstance().m_outCount < GameManager.OUT_MAX - 1 &&
               catchInfo.part != 10  && catchInfo.cbFrame <= ball.m_boundFrame)
            {
                for(int i = 0;i < m_runnerNum;i++)
                {
                    if (!m_stRunner[i].deleteFlag && !m_stRunner[i].outFlag && m_stRunner[i].onBase == 4)
                    {
                        const ushort decayFrame = 100;
                        switch((Base)m_stRunner[i].startBase)
                        {
                            // Keeps running toward index 3 and faces it.
                            case Base.None:
                                if (m_stRunner[i].state != State.Running && m_stRunner[i].state != State.Sliding && m_stRunner[i].state != State.SlidingAfter)
                                {
                                    SetRunnerState(State.Running, i);
                                }
                                m_stRunner[i].targetBase = 3;
                                SetTargetAngle(RunnerBasePos(m_stRunner[i].targetBase), i);
                                break;
                            case Base.Base1:
                                // decayFrame is a constant 100, so that term is always true. The
                                // runner on this base goes back to tag up on a deep outfield catch
                                // (negative catchInfo.dis, fielder 6 or higher), on any foul fly, or
                                // when the catcher makes the catch.
                                if ((catchInfo.dis < -5.0f && catchInfo.part >= 6 && decayFrame > 60)
                                    || ball.m_bFoulAngle
                                    || DefenceManager.GetInstance().m_fielder.m_stFielder[catchInfo.part].job == Fielder.Job.NormalCatcher )
                                {
                                    SetRunnerState(State.FlyOutReturnBase, i);
                                    m_stRunner[i].targetBase = m_stRunner[i].startBase;
                                    SetTargetAngle(RunnerBasePos(m_stRunner[i].targetBase), i);
                                }
                                else
                                {                   
                                    // Partial lead: the flight frames of a throw from the catch
                                    // point to startBase, minus 20 and not below 0, become a lead
                                    // of frames × speed × 0.7, capped at 10. For example, 40
                                    // flight frames and speed 0.1 give (40 - 20) × 0.1 × 0.7 = 1.4
                                    // units.
                                    float throwDistance = Common.DistanceXZ(catchInfo.cbPos, RunnerBasePos(m_stRunner[i].startBase));
                                    float throwAngle = DefenceManager.GetInstance().m_fielder.GetThrowBallAngleY(throwDistance, catchInfo.part);
                                    float throwVelocity = Common.GetArcV0(throwDistance, throwAngle, Ball.GRAVITY);
                                    int throwFrame = Common.GetFrame(throwVelocity, throwAngle, throwDistance);
                                    throwFrame -= 20;
                                    if (throwFrame < 0)
                                    {
                                        throwFrame = 0;
                                    }

                                    float dis = throwFrame * GetRunnerSpeed(i) * 0.7f;
                                    if (dis > 10.0f)
                                    {
                                        dis = 10.0f;
                                    }
                                    m_stRunner[i].baseLeadingPos = GetBaseLeadPos(m_stRunner[i].startBase, dis);
                                    m_stRunner[i].baseLeadingDis = dis;
                                    SetTargetAngle(m_stRunner[i].baseLeadingPos, i);
                                    SetRunnerState(State.FlyOutBaseLeading, i);

                                    // While the runner waits at the lead point, targetBase sits
                                    // one base past startBase, so SetNextBase points nextBase
                                    // there.
                                    m_stRunner[i].targetBase = m_stRunner[i].startBase - 1;
                                }
                                break;
                            case Base.Base3:
                            case Base.Base2:
                                // Runners who started on these bases go back to tag up.
                                SetRunnerState(State.FlyOutReturnBase, i);
                                m_stRunner[i].targetBase = m_stRunner[i].startBase;
                                SetTargetAngle(RunnerBasePos(m_stRunner[i].targetBase), i);
                                break;
                        }
                    }
                    // Called for every slot, live or not, so nextBase always matches the
                    // targetBase just chosen.
                    SetNextBase(i);
                }
            }
            else
            {
                // Hits, grounders and plays in progress: live runners with somewhere to go are set
                // running, unless a fly-out return or an overrun return is under way.
                for (int i = 0; i < m_runnerNum; i++)
                {
                    if (!m_stRunner[i].deleteFlag && !m_stRunner[i].outFlag)
                    {
                        // && binds tighter than ||, so this holds for a runner on a base whose
                        // target differs from that base, and for any runner off its base.
                        if (m_stRunner[i].onBase != 4 &&
                            m_stRunner[i].targetBase != m_stRunner[i].currentBase ||
                            m_stRunner[i].onBase == 4)
                        {
                            // A runner leading after an overrun is left alone unless its target
                            // now lies ahead of currentBase.
                            if (m_stRunner[i].state != State.RunningBaseLeading || m_stRunner[i].targetBase < m_stRunner[i].currentBase)
                            {
                                // With fielders idle on a hit, the runner starts running if it is
                                // not already running or sliding.
                                if (DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.None &&
                                DefenceManager.GetInstance().m_fielder.m_tempState == Fielder.State.None &&
                                  DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting)
                                {
                                    if (m_stRunner[i].state != State.Running && m_stRunner[i].state != State.Sliding && m_stRunner[i].state != State.SlidingAfter)
                                    {
                                        SetRunnerState(State.Running, i);
                                    }
                                }
                                else if (m_stRunner[i].state == State.FlyOutBaseLeading || m_stRunner[i].state == State.FlyOutReturnBase)
                                {
                                    // A fly-out lead or tag-up return becomes a return to
                                    // currentBase once a fielding play is under way.
                                    SetRunnerState(State.FlyOutReturnBase, i);
                                    m_stRunner[i].targetBase = m_stRunner[i].currentBase;
                                    SetTargetAngle(RunnerBasePos(m_stRunner[i].targetBase), i);
                                }
                                else if (m_stRunner[i].state != State.OverRunReturnBase && m_stRunner[i].state != State.OverRunReturnBreaking)
                                {
                                    if (m_stRunner[i].state != State.Running && m_stRunner[i].state != State.Sliding && m_stRunner[i].state != State.SlidingAfter)
                                    {
                                        SetRunnerState(State.Running, i);
                                    }
                                }
                                else
                                {
                                    // A runner returning from an overrun simply holds currentBase
                                    // as its target.
                                    m_stRunner[i].targetBase = m_stRunner[i].currentBase;
                                }
                            }
                        }
                    }
                    SetNextBase(i);
                }
            }
        }
    }

    /// <summary>
    /// After a catch, every live runner not already waiting on its base goes back to startBase. All
    /// live runners are marked off base (onBase 4) until FlyOutReturnBase sets them on it again.
    /// </summary>
    public void SetFlyOutTargetBase()
    {
        for (int i = 0; i < m_runnerNum; i++)
        {
            if (!m_stRunner[i].deleteFlag && !m_stRunner[i].outFlag)
            {
                if (m_stRunner[i].state != State.UnderBaseWaiting)
                {
                    SetRunnerState(State.FlyOutReturnBase, i);
                    m_stRunner[i].targetBase = m_stRunner[i].startBase;
                    SetNextBase(i);
                }
                m_stRunner[i].onBase = 4;
            }
        }
    }

    /// <summary>
    /// Chooses how far runner n may go this play. max is the furthest base (lowest index) allowed
    /// by the situation. Then the first base, counting from home, where the runner's arrival margin
    /// beats the defence by more than marginFrame frames becomes the target. marginFrame is stricter when the
    /// ball is still loose, and especially on a ball hit to fielders 6–8. It is looser when a
    /// fielder already holds the ball, and a fly out with an outfielder holding it makes tagging up
    /// from 1 or 2 harder.
    /// </summary>
    public void SetTargetBase(int n, float speed)
    {
		Fielder.stCatchAniInfo catchInfo = DefenceManager.GetInstance().m_fielder.CheckCatchInfo();
        // The scan below takes the lowest base from 0 to max that passes the margin test, and the
        // final clamp keeps targetBase at or below max. max is therefore the least advanced base
        // the runner may end on.
        int max = 4;
        if (m_stRunner[n].startBase < 4)
        {
            // A hit-run with OUT_MAX - 1 or more outs: the runner advances at least one base. It
            // may stop further on, at the first base counting from the nearest whose margin is
            // above -30 and where the fielders' arrival frame is above 60.
            if (IsHitRun() &&
                 GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX - 1 &&
                 DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.None &&
                DefenceManager.GetInstance().m_fielder.m_tempState == Fielder.State.None)
            {
                max = m_stRunner[n].startBase - 1;
                for (int i = m_stRunner[n].startBase - 1; i >= 0; i--)
                {
                    if (m_stRunner[n].baseArriveRemindFrame[i] > -30 && 
                        DefenceManager.GetInstance().m_fielder.m_baseArriveFrame[i] > 60)
                    {
                        max = i;
                        break;
                    }
                }
            }
            else if (m_stRunner[n].stealFlag && m_bBunt)
            {
                // For a stealer, max is one base past startBase when IsFlyOut() is true, and
                // startBase otherwise.
                max = m_stRunner[n].startBase - 1;
                if (!DefenceManager.GetInstance().m_fielder.IsFlyOut())
                {
                    max = m_stRunner[n].startBase;
                }
            }
            else if (m_stRunner[n].stealFlag && DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting)
            {
                max = m_stRunner[n].startBase - 1;
                if (!DefenceManager.GetInstance().m_fielder.IsFlyOut())
                {
                    max = m_stRunner[n].startBase;
                }
            }
            else if (IsHitRun() && DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.None &&
                DefenceManager.GetInstance().m_fielder.m_tempState == Fielder.State.None && 
                DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting)
            {
                // A hit-run with idle fielders: if fielder 4 will catch before the bounce and the
                // runner is at 2 or further along, max is one base past currentBase; otherwise it
                // is currentBase.
                if (catchInfo.part == 4 && 
                    catchInfo.cbFrame <= ball.m_boundFrame &&
                    m_stRunner[n].currentBase <= 2)
                {
                    max = m_stRunner[n].currentBase - 1;
                }
                else
                {
                    max = m_stRunner[n].currentBase;
                }
            }
            else
            {
                max = m_stRunner[n].currentBase;
            }
        }
        else if (m_stRunner[n].currentBase < 4)
        {
            // A batter already past 4 may not fall back beyond currentBase; a batter still at 4
            // gets max 3.
            max = m_stRunner[n].currentBase;
        }
        else
        {
            max = 3;
        }
        for (int b = 0; b <= max; b++)
        {
            // marginFrame is what the arrival margin must beat, so lower values make advancing
            // easier. With no holder it is -5, or -15 when fielder 6, 7 or 8 is to catch. With a
            // holder it starts at 5, minus 5 for holders 6–8, minus a further 15 from currentBase
            // 1 or 10 from currentBase 2 on a fly out, and minus 5 when the holder is also the
            // relayer. For example, holder 7 on a fly out with a runner from 1 who is the relayer
            // gives 5 - 5 - 15 - 5 = -20.
            int marginFrame = 0;
            if (DefenceManager.GetInstance().m_fielder.m_ballWho == 10)
            {
                marginFrame -= 5;
				if(catchInfo.part == 7 || catchInfo.part == 6 || catchInfo.part == 8 )
                {
                    marginFrame -= 10;
                }
            }
            else
            {
                marginFrame = 5;
                if (DefenceManager.GetInstance().m_fielder.m_ballWho == 7 || DefenceManager.GetInstance().m_fielder.m_ballWho == 6 || DefenceManager.GetInstance().m_fielder.m_ballWho == 8)
                {
                    marginFrame -= 5;
                    if (DefenceManager.GetInstance().m_fielder.m_bFlyOut &&
                        m_stRunner[n].currentBase == 1)
                    {
                        marginFrame -= 15;
                        
                    }
                    if (DefenceManager.GetInstance().m_fielder.m_bFlyOut &&
                        m_stRunner[n].currentBase == 2)
                    {
                        marginFrame -= 10;
                        
                    }
                    
                }
                if(DefenceManager.GetInstance().m_fielder.m_relayerWho == DefenceManager.GetInstance().m_fielder.m_ballWho)
                {
                    marginFrame -= 5;
                }
            }

            if (m_stRunner[n].baseArriveRemindFrame[b] > marginFrame)
            {
                // Choosing a base behind the old target that the runner has already reached or
                // passed starts the turn-back sequence.
                if (b > m_stRunner[n].targetBase && b >= m_stRunner[n].currentBase)
                {
                    SetRunnerState(State.OverRunReturnBreaking, n);
                }
                m_stRunner[n].targetBase = b;
                break;
            }
        }
        if (m_stRunner[n].targetBase > max)
        {
            m_stRunner[n].targetBase = max;
        }
    }

    /// <summary>
    /// Advancing is split into one base per leg: current 4 with target 2 gives next 3. Holding or
    /// going back is one leg: current 2 with target 3 gives next 3.
    /// </summary>
    public void SetNextBase(int n)
    {
        if (m_stRunner[n].targetBase == m_stRunner[n].currentBase)
        {
            m_stRunner[n].nextBase = m_stRunner[n].targetBase;
        }
        else if ((m_stRunner[n].currentBase - m_stRunner[n].targetBase) > 1)
        {
            m_stRunner[n].nextBase = m_stRunner[n].currentBase - 1;
        }
        else
        {
            m_stRunner[n].nextBase = m_stRunner[n].targetBase;
        }
    }

    /// <summary>
    /// Per-pitch reset of every live slot. m_runnerNum, currentBase, stealFlag, speed and the
    /// prefabs must already be set. Steal leads are computed first because non-batter stealers
    /// start from stealBaseLeadingPos.
    /// </summary>
    public void SetRunner()
    {
        m_bBunt = false;
        for (int i = 0; i < m_runnerNum; i++)
        {
            if (m_stRunner[i].stealFlag)
            {
                SetStealRunnerPos();
                break;
            }
        }

        // The loop covers the array's four slots but only touches live ones.
        for (int i = 0; i < 4; i++)
        {
            if (i < m_runnerNum)
            {
                m_stRunner[i].keyBase = 4;
                m_stRunner[i].onBase = 4;
                m_stRunner[i].startBase = m_stRunner[i].currentBase;
                m_stRunner[i].targetBase = m_stRunner[i].currentBase;
                m_stRunner[i].frame = 0;
                m_stRunner[i].outFlag = false;
                m_stRunner[i].deleteFlag = false;
                // A fresh array of zeros each pitch, indexed by bases 0 to 3.
                m_stRunner[i].baseArriveRemindFrame = new int[4];
                // Renames each Transform to its slot index.
                m_stRunner[i].runnerPrefab.name = i.ToString();
                m_stRunner[i].circleRunFlag = false;
                m_stRunner[i].overRunFlag = false;
                m_stRunner[i].score = 0;
                m_stRunner[i].finalBase = 4;

                m_stRunner[i].ram.SetAnimSpeed();
                // The batter starts at the batter's Transform, cannot steal and waits 15 steps.
                // m_bBunt was set to false at the top, so the wait is always applied here.
                if (m_stRunner[i].currentBase == 4)
                {
                    m_stRunner[i].stealFlag = false;
                    m_stRunner[i].pos = PlayManager.GetInstance().m_tootaMgr.m_hitterTrans.position;
                    if (m_bBunt == false)
                    {
                        m_stRunner[i].waitFrame = 15;
                    }

                }
                else
                {
                    m_stRunner[i].waitFrame = 0;
                    // Other runners start at the steal lead unless this is a pick-off.
                    // Non-stealers, and stealers during a pick-off, get their speed refreshed and
                    // start where the Transform already is.
                    if (m_stRunner[i].stealFlag &&
                        DefenceManager.GetInstance().m_status != DefenceManager.Status.PickOff)
                    {
                        m_stRunner[i].pos = m_stRunner[i].stealBaseLeadingPos;
                    }
                    else
                    {
                        SetRunnerSpeed(i);
                        m_stRunner[i].pos = m_stRunner[i].runnerPrefab.position;
                    }
                }

                SetRunnerState(State.None, i);
                SetRunnerPos(i);
                PlayAnimation(RunnerAniType.Idle, 0.0f, i);
            }
        }
    }
    /// <summary>
    /// For a stealer, estimates the defence's time to get the ball to the base ahead: 5 frames,
    /// plus ball flight from fielder 1, plus fielder 1's throw lead-in and fielder 4's tag lead-in.
    /// Other runners get a fixed 3.2-unit lead.
    /// </summary>
    public void SetStealRunnerPos()
    {
        for (int i = 0; i < m_runnerNum; i++)
        {
            bool stealCatch = false;
            if (m_stRunner[i].stealFlag)
            {
                if (DefenceManager.GetRandomRatio(50))
                {
                    stealCatch = true;
                }
                else
                {
                    stealCatch = false;
                }
				Fielder fielder = DefenceManager.GetInstance().m_fielder;
                int frame = 5;
                frame += fielder.GetBallFrame(fielder.m_stFielder[1].pos, fielder.FielderBasePos(m_stRunner[i].currentBase - 1), 1);
                frame += fielder.m_stFielder[1].fam.GetAniPreFrame(FielderThrowType.Infielder);
                frame += fielder.m_stFielder[4].fam.GetAniPreFrame(FielderAniTagType.TagLeft);

                float length = 0.0f;
                if (stealCatch)
                {
                    length = BallPark.BASE_DISTANCE - (GetRunnerSpeed(i) * (frame + 5));
                }
                else
                {
                    length = BallPark.BASE_DISTANCE - (GetRunnerSpeed(i) * (frame - 5));
                }

                // The lead is placed so that the distance left to the next base is speed × (frame
                // + a random offset from GetRandomValue(-5, 6)). With speed 0.2 and frame 40, an
                // offset of 0 leaves 8 units to cover.
                length = BallPark.BASE_DISTANCE - GetRunnerSpeed(i) * (frame + DefenceManager.GetRandomValue(-5, 6));
                m_stRunner[i].stealBaseLeadingPos = GetBaseLeadPos(m_stRunner[i].currentBase, length);
            }
            else
            {
                m_stRunner[i].stealBaseLeadingPos = GetBaseLeadPos(m_stRunner[i].currentBase, 3.2f);
            }
        }
    }
    /// <summary>
    /// Loads the full lead distance from GameManager into baseLeadingDis and puts the runner 0.8
    /// off currentBase; UpdateTootaRunner later stops the walk-out at baseLeadingDis.
    /// </summary>
    public void RunnerLeadPos(int i)
    {
        m_stRunner[i].baseLeadingDis = GameManager.GetInstance().GetRunnerLeadDis(GameManager.GetInstance().GetAttackTeam(), m_stRunner[i].hitNum);
        m_stRunner[i].pos = GetBaseLeadPos(m_stRunner[i].currentBase, 0.8f);
    }

    /// <summary>
    /// Returns the point dis units from base b toward base b - 1 in the XZ plane, with y left at 0.
    /// For bases 0 and 4 it returns the base position itself.
    /// </summary>
    public Vector3 GetBaseLeadPos(int b, float dis)
    {
        Vector3 pos = Vector3.zero;
        if (b != 4 && b != 0)
        {
            float ang = Common.Angle(RunnerBasePos(b - 1).x - RunnerBasePos(b).x, RunnerBasePos(b - 1).z - RunnerBasePos(b).z);
            pos.x = RunnerBasePos(b).x + dis * Common.Cos(ang);
            pos.z = RunnerBasePos(b).z + dis * Common.Sin(ang);
        }
        else
        {
            pos = RunnerBasePos(b);
        }
        return pos;
    }

    /// <summary>
    /// Always resets frame, so even setting the same state again restarts its counters.
    /// </summary>
    public void SetRunnerState(State st, int n)
    {
        m_stRunner[n].state = st;
        m_stRunner[n].frame = 0;
    }

    /// <summary>
    /// Creates a spare runner object under DefenceManager's Transform, adds a RunnerAniManager and
    /// parks it at y -5. The previous spare is passed to Common.Delete first while
    /// m_bUseBeforeLoadHitter is false.
    /// </summary>
    public void BeforeLoadHitterRunner()
    {
        if (!m_bUseBeforeLoadHitter)
        {
            Common.Delete(m_beforeLoadHitter);
        }
        m_beforeLoadHitter = PlayerSettingManager.CreatePlayer(PlayerSettingManager.PLAYERTYPE.RUNNER, 4, DefenceManager.GetInstance().transform);
        m_beforeLoadHitter.AddComponent<RunnerAniManager>();
        m_beforeLoadHitter.SetActive(true);
        m_beforeLoadHitter.transform.position = new Vector3(0,-5.0f,0);
        m_bUseBeforeLoadHitter = false;
    }
    /// <summary>
    /// Passes HitterRunner to Common.Delete unless it is the object of the batter slot; with no
    /// live slots, it is always deleted.
    /// </summary>
    public void LoadHitterRunner()
    {
        if(HitterRunner != null)
        {
            if (m_runnerNum <= 0 || 
                !m_stRunner[m_runnerNum - 1].runnerPrefab.gameObject.Equals(HitterRunner))
            {
                Common.Delete(HitterRunner);
            }
        }
    }

    /// <summary>
    /// Deletes from the back so each shift made by DeleteRunner never moves a slot that has not
    /// been visited yet.
    /// </summary>
    public void DeleteRunnerAll()
    {
        for (int i = m_runnerNum - 1; i >= 0; i--)
        {
            DeleteRunner(i);
        }
    }
    /// <summary>
    /// Removes runners who are out or flagged, who have reached 0, or who are still at 4; it also
    /// walks backward for the same reason as DeleteRunnerAll.
    /// </summary>
    public void DeleteRunner()
    {
        for (int i = m_runnerNum - 1; i >= 0; i--)
        {
            if (m_stRunner[i].deleteFlag || m_stRunner[i].outFlag || m_stRunner[i].currentBase == 0 ||
                m_stRunner[i].currentBase == 4)
            {
                DeleteRunner(i);
            }
        }
    }
    /// <summary>
    /// Deletes slot n's object and shifts every later slot down by one, then shrinks m_runnerNum.
    /// The old last slot keeps a copy of its struct, but it now lies past m_runnerNum.
    /// </summary>
    public void DeleteRunner(int n)
    {
        Common.Delete(m_stRunner[n].runnerPrefab);
        for (int i = n; i < m_runnerNum - 1; i++)
        {
            m_stRunner[i] = m_stRunner[i + 1];
            m_stRunner[i].runnerPrefab = m_stRunner[i + 1].runnerPrefab;
        }
        m_runnerNum--;
    }
    /// <summary>
    /// Moves toward the slide base at runner speed, 1.5× during the first 10 slide animation
    /// frames. From Run or an idle animation it starts one of two slide variants and faces the
    /// base. Once pos equals the base and the slide has played 28 frames, the runner takes that
    /// base and enters SlidingAfter.
    /// </summary>
    void SlidingProc(int r, Vector3 targetPos)
    {
        float spd = GetRunnerSpeed(r);
        if (m_stRunner[r].ram.CurrentAniType() == RunnerAniType.Sliding && m_stRunner[r].ram.m_aniFrame < 10)
        {
            spd *= 1.5f;
        }
        m_stRunner[r].pos = Common.GetMoveTargetFrame(m_stRunner[r].pos, targetPos, spd);
        
        if(m_stRunner[r].ram.CurrentAniType() == RunnerAniType.Run ||
            m_stRunner[r].ram.CurrentAniType() == RunnerAniType.Idle ||
            m_stRunner[r].ram.CurrentAniType() == RunnerAniType.LowIdle ||
            m_stRunner[r].ram.CurrentAniType() == RunnerAniType.IdleToLead)
        {
            if(DefenceManager.GetRandomRatio(50))
            {
                PlayAnimation(RunnerAniType.Sliding, 0, r);
            }
            else
            {
                PlayAnimation(RunnerAniType.Sliding, 1.0f, r);
            }
            m_stRunner[r].ram.SetParameter("SlidingAfterIdleType", -1.0f);
            SetTargetAngle(targetPos, r);
        }
        else if(m_stRunner[r].ram.CurrentAniType() == RunnerAniType.Sliding &&
            m_stRunner[r].pos == RunnerBasePos(m_stRunner[r].slidingTargetBase) &&
            m_stRunner[r].ram.m_aniFrame >= 28)
        {
            // The runner only stands on the slide base when that base is also its final target.
            // Reaching 0 outside foul territory flags the runner for removal.
            if(m_stRunner[r].targetBase == m_stRunner[r].slidingTargetBase)
            {
                m_stRunner[r].onBase = m_stRunner[r].slidingTargetBase;
                if (m_stRunner[r].onBase == 0 && !ball.m_bFoulAngle)
                {
                    m_stRunner[r].deleteFlag = true;
                }
            }
            
            if (r == m_runnerNum - 1 ||  m_stRunner[r].onBase == 0)
            {
                if (!m_stRunner[r].outFlag && !ball.m_bFoulAngle)
                {
                    m_bScoreCheck = true;
                }
            }
            m_stRunner[r].currentBase = m_stRunner[r].slidingTargetBase; 
            SetNextBase(r);
            // Speed is reloaded from GameManager after every finished slide.
            SetRunnerSpeed(r);
            if (m_stRunner[r].state == State.Sliding)
            {
                SetRunnerState(State.SlidingAfter, r);
            }
        }
    }
    /// <summary>
    /// Runs one step of a leg toward targetPos, decides whether the runner is rounding bases, bends
    /// the aim point through GetCircleTargetPos and faces it.
    /// </summary>
    void BaseRunningProc(int r, Vector3 targetPos, int targetBase, int nextBase, int spdStep = 0)
    {
        bool circleFlag = false;
        // Rounding starts when the target is at least two bases past the start (4→2, 3→1 or 2→0).
        if (m_stRunner[r].startBase == 4 && targetBase <= 2)
        {
            circleFlag = true;
        }
        else if (m_stRunner[r].startBase == 3 && targetBase <= 1)
        {
            circleFlag = true;
        }
        else if (m_stRunner[r].startBase == 2 && targetBase <= 0)
        {
            circleFlag = true;
        }
        // Rounding also starts for a runner who started at 2 or higher and has more than 70 frames
        // of margin at the target.
        if (circleFlag == false &&
            m_stRunner[r].startBase > targetBase && m_stRunner[r].startBase > 1 &&
            m_stRunner[r].baseArriveRemindFrame[targetBase] > 70)
        {
            circleFlag = true;
        }
        // circleRunFlag is only switched on here; GetCircleTargetPos is the method that switches
        // it off again.
        if (m_stRunner[r].circleRunFlag == false)
        {
            m_stRunner[r].circleRunFlag = circleFlag;
        }
        targetPos = GetCircleTargetPos(m_stRunner[r].pos, targetPos, nextBase, r);
        // Braking is used only when the leg ends at the final target, the target is not index 3,
        // and the margin there is above 20. Otherwise the runner runs through at full speed.
        if (targetBase != nextBase)
        {
            RunningProc(r, targetPos, false, spdStep);
        }
        else if (targetBase != 3)
        {
            if (m_stRunner[r].baseArriveRemindFrame[targetBase] > 20)
            {
                RunningProc(r, targetPos, true, spdStep);
            }
            else
            {
                RunningProc(r, targetPos, false, spdStep);
            }
        }
        else
        {
            RunningProc(r, targetPos, false, spdStep);
        }

        SetTargetAngle(targetPos, r);
    }
    /// <summary>
    /// Shifts the aim point sideways so a rounding runner follows a curve. The shift depends on
    /// ratio = distLeft / dist through diffAngle = 90 - ratio × 90, with angles in degrees as
    /// elsewhere in this class. Near the start of a leg the ratio is about 1, so diffAngle is 0 and
    /// the shift is largest; at the base the ratio is 0, diffAngle is 90, and the shift fades to 0.
    /// </summary>
    public Vector3 GetCircleTargetPos(Vector3 curPos, Vector3 targetPos, int nextBase, int r)
    {
        if (m_stRunner[r].circleRunFlag == true &&
            m_stRunner[r].currentBase > nextBase)
        {
            float dist = 0.0f;
            float difToTarget = 0.0f;
            float distLeft = Common.DistanceXZ(curPos, targetPos);
            float diffAngle = 0.0f;
            // frame stays at 20, so rat comes from the second formula.
            int frame = 20;
            if (frame < 20)
            {
                frame = 20;
            }
            float rat = 0.0f;
            if (frame > 150)
            {
                rat = (Common.Sin((frame - 20) * 0.65f) * -5 + 10.0f) / 10.0f;
            }
            else
            {
                rat = (Common.Sin((frame - 150) * 0.11f + 84.5f) * -5 + 10.0f) / 10.0f;
            }


            // From 4 the curve applies only while the runner's z is greater than a third of the z
            // difference between bases 3 and 4. After that, rounding is switched off for this
            // runner.
            if (m_stRunner[r].currentBase == 4)
            {
                Vector3 diffBase = (RunnerBasePos(3) - RunnerBasePos(4)) * 0.33f;
                if (diffBase.z < curPos.z)
                {
                    dist = Common.DistanceXZ(targetPos, diffBase);
                    if (distLeft > 0.0f && dist > 0.0f)
                    {
                        diffAngle = 90.0f - (distLeft / dist) * 90.0f;
                        difToTarget = Common.Cos(diffAngle) * 4.0f;
                    }
                }
                else
                {
                    m_stRunner[r].circleRunFlag = false;
                }
                targetPos.x = targetPos.x + (difToTarget * rat);
                targetPos.z = targetPos.z - (difToTarget * rat);
                
            }
            else if (m_stRunner[r].currentBase == 3)
            {
                dist = Common.DistanceXZ(targetPos, RunnerBasePos(m_stRunner[r].currentBase));
                if (distLeft > 0.0f && dist > 0.0f)
                {
                    diffAngle = 90.0f - (distLeft / dist) * 90.0f;
                    // Runners who started further back take a wide curve of up to 25 units: a
                    // ratio of 1 gives 25 - sin 0 × 25 = 25. Others use cos(diffAngle) × 4, which
                    // is also largest at the start.
                    if (m_stRunner[r].startBase > m_stRunner[r].currentBase)
                    {
                        difToTarget = 25.0f - (Common.Sin(diffAngle) * (25.0f));
                    }
                    else
                    {
                        difToTarget = Common.Cos(diffAngle) * 4.0f;
                    }
                }
                // Each base applies the shift with its own x and z signs.
                targetPos.x = targetPos.x + (difToTarget * rat);
                targetPos.z = targetPos.z + (difToTarget * rat);
            }
            else if (m_stRunner[r].currentBase == 2)
            {
                dist = Common.DistanceXZ(targetPos, RunnerBasePos(m_stRunner[r].currentBase));
                if (distLeft > 0.0f && dist > 0.0f)
                {
                    diffAngle = 90.0f - (distLeft / dist) * 90.0f;
                    if (m_stRunner[r].startBase > m_stRunner[r].currentBase)
                    {
                        difToTarget = 15.0f - (Common.Sin(diffAngle) * (15.0f));
                    }
                    else
                    {
                        difToTarget = Common.Cos(diffAngle) * 4.0f;
                    }
                }
                targetPos.x = targetPos.x - (difToTarget * rat);
                targetPos.z = targetPos.z + (difToTarget * rat);
            }
            else if (m_stRunner[r].currentBase == 1)
            {
                dist = Common.DistanceXZ(targetPos, RunnerBasePos(m_stRunner[r].currentBase));
                if (distLeft > 0.0f && dist > 0.0f)
                {
                    diffAngle = 90.0f - (distLeft / dist) * 90.0f;
                    if (m_stRunner[r].startBase > m_stRunner[r].currentBase)
                    {
                        difToTarget = 10.0f - (Common.Sin(diffAngle) * (10.0f));
                    }
                    else
                    {
                        difToTarget = Common.Cos(diffAngle) * 3.0f;
                    }
                }
                // From base 1 the shift is applied without the rat factor.
                targetPos.x = targetPos.x - (difToTarget * 1.0f);
                targetPos.z = targetPos.z - (difToTarget * 1.0f);
            }
        }
        return targetPos;
    }
    /// <summary>
    /// Estimated steps to reach base target: waitFrame plus distance / speed, with each term cut to
    /// an int. For a target ahead, it measures to the next base and adds BASE_DISTANCE / speed for
    /// each further base; from 3 toward 1 at speed 0.2 with 6 units to base 2, that is 30 plus
    /// BASE_DISTANCE / 0.2. For a target at or behind currentBase, it measures straight to it and
    /// adds a leg for each base of difference.
    /// </summary>
    public int GetRunArriveFrame(int runner, int target)
    {
        float dis = 0.0f;
        int diff = m_stRunner[runner].currentBase - target;
		float spd = this.GetRunnerSpeed(runner);
        int frame = m_stRunner[runner].waitFrame;
        if (diff <= 0)
        {
            dis = Common.DistanceXZ(RunnerBasePos(target), m_stRunner[runner].pos);
            frame += (int)(dis / spd);
            if (diff < 0)
            {
                frame += (int)((BallPark.BASE_DISTANCE / spd) * Mathf.Abs(diff));
            }
        }
        else
        {
            dis = Common.DistanceXZ(RunnerBasePos(m_stRunner[runner].currentBase -1), m_stRunner[runner].pos);
            frame += (int)(dis / spd);
            if (diff >= 2)
            {
                frame += (int)((BallPark.BASE_DISTANCE / spd) * (diff - 1));
            }

        }
        return frame;
    }
    /// <summary>
    /// Returns the first live slot whose nextBase is b, or -1 if there is none.
    /// </summary>
    public int GetRunnerNextBase(int b)
    {
        int ret = -1;
        for (int i = 0; i < m_runnerNum; i++)
        {
            if (m_stRunner[i].nextBase == b && !m_stRunner[i].outFlag && !m_stRunner[i].deleteFlag)
            {
                ret = i;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Returns the last live slot standing on base b, because the loop does not stop early, or -1
    /// if there is none.
    /// </summary>
    public int GetRunnerOnBase(int b)
    {
        int ret = -1;
        for (int i = 0; i < m_runnerNum; i++)
        {
            if (m_stRunner[i].onBase == b &&
                !m_stRunner[i].outFlag && !m_stRunner[i].deleteFlag)
            {
                ret = i;
            }
        }
        return ret;
    }
    /// <summary>
    /// Returns the last live slot whose currentBase is b, or -1 if there is none.
    /// </summary>
    public int GetRunnerCurrentBase(int b)
    {
        int ret = -1;
        for (int i = 0; i < m_runnerNum; i++)
        {
            if (m_stRunner[i].currentBase == b &&
                !m_stRunner[i].outFlag && !m_stRunner[i].deleteFlag )
            {
                ret = i;
            }
        }
        return ret;
    }
    /// <summary>
    /// Skipped when target equals pos, because the direction would be undefined.
    /// </summary>
    public void SetTargetAngle(Vector3 target, int n)
    {
        if (target != m_stRunner[n].pos)
        {
            SetAngle(Common.Angle(target.x - m_stRunner[n].pos.x, target.z - m_stRunner[n].pos.z), n);
        }
    }
    /// <summary>
    /// Stores the game angle, then turns the runner to a Unity yaw of 90 - angle: an angle of 0
    /// gives a yaw of 90, and 90 gives 0.
    /// </summary>
    public void SetAngle(float angle, int n)
    {
        m_stRunner[n].angle = angle;
        angle -= 90;
        angle *= -1;

        if (m_stRunner[n].runnerPrefab)
        {
            m_stRunner[n].runnerPrefab.localRotation = Quaternion.Euler(new Vector3(0.0f, angle, 0.0f));
        }
    }


    /// <summary>
    /// One running step toward target. spdStep 0 uses the runner's speed with animation speed 15, 1
    /// uses 0.08 with 3, and 2 uses 0.03 with 2; any other value leaves spd at 0 and the runner
    /// does not move.
    /// </summary>
    RunStep RunningProc(int r, Vector3 target, bool breakingFlag, int spdStep = 0)
    {
        float dis = Common.DistanceXZ(m_stRunner[r].pos, target);
        RunStep ret = RunStep.None;
        float spd = 0.0f;
        float aniSpd = 15.0f;
        if (spdStep == 0)
        {
			spd = GetRunnerSpeed(r);
            aniSpd = 15.0f;
        }
        else if (spdStep == 1)
        {
            spd = 0.08f;
            aniSpd = 3.0f;
        }
        else if (spdStep == 2)
        {
            spd = 0.03f;
            aniSpd = 2.0f;
        }


        // With braking, the runner stops within 0.1, brakes through BreakingProc within 4 and runs
        // at full speed beyond that. Without braking it always runs.
        if (breakingFlag)
        {
            if (dis <= 0.1f)
            {
                ret = RunStep.StandPlay;
                PlayAnimation(RunnerAniType.Idle, 0.0f, r);
            }
            else
            {
                SetTargetAngle(target, r);
                if (dis < 4.0f)
                {
                    ret = BreakingProc(r, target);
                }
                else
                {
                    ret = RunStep.Running;
                    PlayAnimation(RunnerAniType.Run, aniSpd, r);
                    m_stRunner[r].pos = Common.GetMoveTargetFrame(m_stRunner[r].pos, target, spd);
                }
            }
        }
        else
        {
            // A runner already in the Run animation keeps its heading here; BaseRunningProc sets
            // the angle after this call.
            if (m_stRunner[r].ram.CurrentAniType() != RunnerAniType.Run)
            {
                SetTargetAngle(target, r);
            }
            ret = RunStep.Running;
            PlayAnimation(RunnerAniType.Run, aniSpd, r);
            m_stRunner[r].pos = Common.GetMoveTargetFrame(m_stRunner[r].pos, target, spd);
        }
        m_stRunner[r].runningFrame++;
        return ret;
    }
    /// <summary>
    /// Walks at 0.03 per step and starts the Walk animation with a random variant only when it is
    /// not already walking. pos is still moved on the call that reports StandPlay.
    /// </summary>
    RunStep WalkingProc(int r, Vector3 target)
    {
        float dis = Common.DistanceXZ(m_stRunner[r].pos, target);
        RunStep ret = RunStep.None;
        if (dis <= 0.1f)
        {
            PlayAnimation(RunnerAniType.Idle, 0.0f, r);
            ret = RunStep.StandPlay;
        }
        else
        {
            SetTargetAngle(target, r);
            if (m_stRunner[r].ram.CurrentAniType() != RunnerAniType.Walk)
            {
                PlayAnimation(RunnerAniType.Walk, (float)Common.Rand(0, 1), r);
            }
            ret = RunStep.WalkPlay;
        }
		m_stRunner[r].pos = Common.GetMoveTargetFrame(m_stRunner[r].pos, target, 0.03f);
        return ret;
    }
    /// <summary>
    /// Braking along the current heading. Each call lowers the Run animation speed by 0.8 and moves
    /// speed × aniSpd / 15. Starting from 15, the nineteenth call takes the speed below zero,
    /// switches to Idle and reports StandPlay. A runner in any other animation stops immediately.
    /// </summary>
    RunStep BreakingProc(int r)
    {
        RunStep ret = RunStep.None;
        if (m_stRunner[r].ram.CurrentAniType() == RunnerAniType.Run)
        {
            float aniSpd = m_stRunner[r].ram.CurrentAni(RunnerAniType.Run);
			aniSpd -= 0.8f;
	        PlayAnimation(RunnerAniType.Run, aniSpd, r);
			
			float spd = GetRunnerSpeed(r) * (aniSpd / 15.0f);

            m_stRunner[r].pos.x = m_stRunner[r].pos.x + (Common.Cos(m_stRunner[r].angle) * spd);
            m_stRunner[r].pos.z = m_stRunner[r].pos.z + (Common.Sin(m_stRunner[r].angle) * spd);
            
            ret = RunStep.Breaking;
            if (aniSpd <= 0.0f)
            {
                PlayAnimation(RunnerAniType.Idle, 0.0f, r);
                ret = RunStep.StandPlay;
            }
        }
        else
        {
            PlayAnimation(RunnerAniType.Idle, 0.0f, r);
            ret = RunStep.StandPlay;
        }

        return ret;
    }
    /// <summary>
    /// Braking near a target. A negative run speed is treated as 15, the animation speed is floored
    /// at 0 and the step at 0.1, so the runner keeps moving along its heading each call. It reports
    /// StandPlay only at zero distance; RunningProc itself stops the runner at 0.1.
    /// </summary>
    RunStep BreakingProc(int r, Vector3 target)
    {
        RunStep ret = RunStep.None;
        float dis = Common.DistanceXZ(target, m_stRunner[r].pos);
        float aniSpd = m_stRunner[r].ram.CurrentAni(RunnerAniType.Run);

        if (aniSpd < 0.0f)
        {
            aniSpd = 15.0f;
        }
        aniSpd -= 0.8f;
		if(aniSpd < 0.0f)
        {
            aniSpd = 0.0f;
        }
		PlayAnimation(RunnerAniType.Run, aniSpd, r);
		
		float spd = GetRunnerSpeed(r) * (aniSpd / 15.0f);
		
		if(spd < 0.1f)
        {
            spd = 0.1f;
        }
		
        m_stRunner[r].pos.x = m_stRunner[r].pos.x + (Common.Cos(m_stRunner[r].angle) * spd);
        m_stRunner[r].pos.z = m_stRunner[r].pos.z + (Common.Sin(m_stRunner[r].angle) * spd);
        
        ret = RunStep.Breaking;
        if (dis <= 0.0f)
        {
            PlayAnimation(RunnerAniType.Idle, 0.0f, r);
            ret = RunStep.StandPlay;
        }

        return ret;
    }

	public Vector3 RunnerHitterPos(int n)
    {
        return new Vector3(0.85f,0,-0.1f);
    }

    /// <summary>
    /// BallPark's base position shifted by a small XZ offset for each base.
    /// </summary>
    public Vector3 RunnerBasePos(int b)
    {
        Vector3 pos = BallPark.GetBasePos2(b);
        switch ((Base)b)
        {
            case Base.None:
                pos.z += 0.4f;
                break;
            case Base.Base1:
                pos.x -= 0.2f;
                pos.z -= 0.3f;
                break;
            case Base.Base2:
                pos.z -= 0.4f;
                break;
            case Base.Base3:
                pos.x += 0.2f;
                pos.z -= 0.3f;
                break;
            case Base.Home:
                pos.z += 0.4f;
                break;
        }
        return pos;
    }

    public void PlayAnimation(RunnerAniType type, float ani, int r)
    {
        m_stRunner[r].ram.PlayAnim(type,ani);
    }

    /// <summary>
    /// Credits one run for each eligible runner at 0. During an AttackRotation or GameResult scene
    /// change it returns before clearing m_bScoreCheck, so the check is repeated on later updates.
    /// </summary>
    void AddScoreCheck()
    {
        if (DefenceManager.GetInstance().m_fielder.m_state == Fielder.State.SceneChange)
        {
            if (DefenceManager.GetInstance().m_fielder.m_sceneChangeType == Fielder.SceneChangeType.AttackRotation
                || DefenceManager.GetInstance().m_fielder.m_sceneChangeType == Fielder.SceneChangeType.GameResult
                )
            {
                return;
            }
        }

        if (GameManager.GetInstance().m_outCount < GameManager.OUT_MAX)
        {
            // When the batter slot has been removed, or on a walk or hit-by-pitch, every runner at
            // 0 who is not out scores.
            if (m_stRunner[m_runnerNum-1].deleteFlag || 
                DefenceManager.GetInstance().m_status == DefenceManager.Status.HitByPitched ||
                DefenceManager.GetInstance().m_status == DefenceManager.Status.FourBalls)
            {
            	for (int i = 0; i < m_runnerNum; i++)
            	{
					if (!m_stRunner[i].outFlag && m_stRunner[i].currentBase == 0 && m_stRunner[i].score == 0)
	                {
						m_stRunner[i].score = 1;
	                    DefenceManager.GetInstance().AddScore(1);
						DefenceManager.GetInstance().m_fielder.m_tootaChangeFrame = 70;
	                }
				}
	        }
            else if (m_stRunner[m_runnerNum-1].currentBase < 4)
            {
                // Otherwise, once the batter has left 4, runners at 0 score unless the play is a
                // fly out with the batter not out and the out count at OUT_MAX - 1 or more.
                for (int i = 0; i < m_runnerNum; i++)
                {
                    if (m_stRunner[i].currentBase == 0 && m_stRunner[i].score == 0 && !m_stRunner[i].outFlag)
                    {
                        if (!DefenceManager.GetInstance().m_fielder.IsFlyOut() ||
                            m_stRunner[m_runnerNum - 1].outFlag || 
                            GameManager.GetInstance().m_outCount < GameManager.OUT_MAX - 1)
                        {
                            m_stRunner[i].score = 1;
                            DefenceManager.GetInstance().AddScore(1);
                            DefenceManager.GetInstance().m_fielder.m_tootaChangeFrame = 70;
                        }
                    }
                }
            }
        }
        
        m_bScoreCheck = false;
    }

    /// <summary>
    /// Advances the batter index on a walk, hit-by-pitch or hit; these statuses are mutually
    /// exclusive, so it happens at most once. A foul does nothing.
    /// </summary>
    public void RunnerRecordSetting()
    {
        if (DefenceManager.GetInstance().m_fielder.m_bFoul)
        {
            return;
        }
        
        if (DefenceManager.GetInstance().m_status == DefenceManager.Status.FourBalls)
        {
            DefenceManager.GetInstance().AddBatterIdx();
        }
        else if (DefenceManager.GetInstance().m_status == DefenceManager.Status.HitByPitched)
        {
            DefenceManager.GetInstance().AddBatterIdx();
        }
        if (DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting)
        {
            DefenceManager.GetInstance().AddBatterIdx();
        }
    }
    /// <summary>
    /// True for any fair ball and for any ball whose start angle is 45 to 135. It is also true for
    /// a foul ball with a start angle of 40 to 140 whose catch frame is at or before
    /// m_foulCheckFrame. It is false only for a foul outside 45–135 that fails that last test.
    /// </summary>
    public bool IsHitRun()
    {
		Fielder.stCatchAniInfo catchInfo = DefenceManager.GetInstance().m_fielder.CheckCatchInfo();
        if ((ball.m_bFoulAngle &&
            catchInfo.cbFrame <= ball.m_foulCheckFrame &&
            ball.m_startHitAngleX >= 40.0f && ball.m_startHitAngleX <= 140.0f) ||
            (ball.m_bFoulAngle == false ||
            (ball.m_startHitAngleX >= 45.0f && ball.m_startHitAngleX <= 135.0f)))
        {
            return true;
        }
        return false;
    }
}
