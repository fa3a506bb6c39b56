/// <summary>
/// Plans and runs the defence for one ball, one frame at a time. SetCatcher reads the ball's
/// precomputed per-frame path (m_position, m_velocity, m_boundFrame, m_checkTotalFrame) and fills
/// the normal, dynamic, sliding/jump and diving catch slots; SetCatchAni then turns those slots
/// into animation types, start points and running speeds. Each call of FielderProc advances one
/// fielder: it counts down waitFrame and then dispatches on its Job, while UpdateFielder advances
/// m_frame and lets CheckStateProc end the play with a scene change. After a catch, BaseTagCheck
/// chooses between tagging, relaying and throwing to a base cover; SetThrowBall and ThrowerProc
/// launch the ball, and SetBallTake plans where the receiver takes it, so the catch-and-throw cycle
/// repeats until the play ends. Every method shares fielder indices 0–8, base indices 0–3 with 4
/// meaning none, and 10 as the "no fielder" value in part, m_ballWho, m_ballTaker and m_relayerWho;
/// angles are degrees measured from +x toward +z.
/// </summary>
public class Fielder
{
	private bool flag;

	/// <summary>
	/// Copy of the slot whose catch-timing prompt is open. CatchTimmingResult compares it by value
	/// with the live slots to find which one to update, so it only matches a slot that has not
	/// changed since the prompt opened.
	/// </summary>
	private Fielder.stCatchAniInfo catchTimingInfo;

	/// <summary>
	/// Set by CreateCatchMissBall when a missed ball gets a new path. While it is false,
	/// CatcherCatchProc skips replanning if another planned catcher is due within the next 14
	/// frames; while it is true, every miss replans.
	/// </summary>
	private bool missBallModifyFlag;

	/// <summary>
	/// Scaled time left before the next logic step while Time.timeScale is below 1. UpdateFielder
	/// subtracts deltaTime and steps only once this reaches zero, carrying the overshoot into the
	/// next interval.
	/// </summary>
	private float m_stepTimeLeft = UnityEngine.Time.fixedDeltaTime;

	/// <summary>
	/// Base chosen for the next throw, or 4 for none. When it is not 4, BaseTagCheck and
	/// BaseTagCheck2 first make sure that base has a cover, and SetThrowBaseCalc returns it as the
	/// throw base.
	/// </summary>
	public int throwKeyBase = 4;

	/// <summary>
	/// Fielder holding the ball, or 10 while the ball is loose or in flight. CatchBall sets it, and
	/// the throw code resets it to 10 at release.
	/// </summary>
	public int m_ballWho = 10;

	/// <summary>
	/// Fielder expected to take the current throw, or 10. SetBallTake copies it from
	/// m_ballTakerTemp at release, and the relay and cover handlers clear it when their catch
	/// animation ends.
	/// </summary>
	public int m_ballTaker = 10;

	/// <summary>
	/// RunnerTagProc goes straight to BaseTagCheck2 when this is -1; otherwise it runs the tag
	/// sequence.
	/// </summary>
	public int m_throwTargetRunner;

	/// <summary>
	/// Counts dropped base-cover catches in this play. While it is above 0, SetBallTake forces the
	/// next cover catch to succeed and CatcherCatchProc skips the call-play idle.
	/// </summary>
	public int m_baseCoverMissCount;

	/// <summary>
	/// Set after a miss, a stun or an open timing prompt. It blocks a second stun or prompt and the
	/// call-play idle until SetCatchBall or SetChangeToota clears it.
	/// </summary>
	public bool m_catchMiss;

	/// <summary>
	/// True once SetStun has run in this play; it blocks another pre-catch stun.
	/// </summary>
	public bool m_stun;

	/// <summary>
	/// Per-fielder records. The index matches the GEnum.DEFENCEPOSION casts used with SetJob: P 0,
	/// C 1, B1 2, B3 3, B2 4, SS 5, LF 6, CF 7, RF 8.
	/// </summary>
	public Fielder.stFielder[] m_stFielder = new Fielder.stFielder[FIELDER_NUM];

	/// <summary>
	/// Back-up spot behind each base, indexed by base (0 home, 1 third, 2 second, 3 first). BackUp
	/// jobs read entry 16 minus the job's value, so BackUp_1B (13) reads entry 3.
	/// </summary>
	public UnityEngine.Vector3[] m_baseBackUpPosition = new UnityEngine.Vector3[4];

	/// <summary>
	/// Frames left in the current scene change. CheckStateProc decrements it only in SceneChange
	/// state and acts once it drops below 0.
	/// </summary>
	public int m_tootaChangeFrame;

	/// <summary>
	/// Receiver chosen by SetThrowBall. It becomes m_ballTaker only at the release frame, so the
	/// taker's catch plan is not active while the throw animation winds up.
	/// </summary>
	public int m_ballTakerTemp;

	/// <summary>
	/// Base the current throw targets: 0 home, 1 third, 2 second, 3 first, 4 none, which ends the
	/// play or throws to the relayer.
	/// </summary>
	public int m_throwBase;

	/// <summary>
	/// Catch slots. Each one stores the chosen fielder in part (10 when empty), the catch frame and
	/// the animation plan. SetCatcher fills all four and ReSetCatcher rebuilds only the normal
	/// slot.
	/// </summary>
	public Fielder.stCatchAniInfo m_normalCatch;

	/// <summary>
	/// Also holds jump catches: SetCatcher stores the JumpCatch type in this slot.
	/// </summary>
	public Fielder.stCatchAniInfo m_slidingCatch;

	public Fielder.stCatchAniInfo m_divingCatch;

	public Fielder.stCatchAniInfo m_dynamicCatch;

	public Fielder.stCatchAniInfo m_backUpCatch;

	/// <summary>
	/// The catch actually in use. While the ball is loose it is the earliest future slot; once a
	/// fielder holds the ball or the state is Throwing, CheckCatchInfo returns it unchanged.
	/// </summary>
	public Fielder.stCatchAniInfo m_realCatchInfo;

	/// <summary>
	/// Applied state. SetState writes m_tempState, and UpdateFielder copies it in on its next step
	/// instead of advancing m_frame, so a state change takes effect one step later.
	/// </summary>
	public Fielder.State m_state;

	public Fielder.State m_tempState;

	public Fielder.SceneChangeType m_sceneChangeType;

	/// <summary>
	/// Frames since the last SetState, capped at 100000. CheckStateProc compares it with
	/// ball.m_checkTotalFrame to decide when the flight has played out.
	/// </summary>
	public int m_frame;

	/// <summary>
	/// Runner-tag plan: target point, type, planned frame, facing angle normalised to 0–359, and
	/// whether to step on the base (m_bBaseTag) instead of chasing the runner.
	/// </summary>
	private UnityEngine.Vector3 m_tagPos;

	private int m_tagType;

	private short m_tagFrame;

	private short m_tagAngle;

	private bool m_bBaseTag;

	/// <summary>
	/// Fielder acting as relay man, or 10.
	/// </summary>
	public int m_relayerWho;

	/// <summary>
	/// Where the relay man waits: 45.4% of the way from the target base toward the catch point, or
	/// 54% when the target is home.
	/// </summary>
	public UnityEngine.Vector3 m_relayerPos;

	/// <summary>
	/// Estimated frames for the ball to reach each base, indexed like m_throwBase.
	/// SetCheckBaseFrame rebuilds all four entries, and BaseTagCheck overwrites them per base with
	/// its own tag, relay or direct-throw estimate.
	/// </summary>
	public short[] m_baseArriveFrame = new short[4];

	public bool m_bDoubleTry;

	/// <summary>
	/// Set when the successful catch frame is at or before the bounce frame.
	/// </summary>
	public bool m_bFlyOut;

	/// <summary>
	/// Fielder who made the last successful first catch of the batted ball.
	/// </summary>
	public int m_firstCatcherWho;

	public bool m_bBunt;

	/// <summary>
	/// Set by SetFoul. Together with m_bBunt and three strikes, it makes the end of the scene
	/// change advance the batter instead of calling SetChangeToota.
	/// </summary>
	public bool m_bFoul;

	private bool m_bPress;

	private bool m_bCameraEff;

	public bool m_kAttackRotation;

	/// <summary>
	/// Effect spawned by SetStun; FielderProc deletes it when the stun ends.
	/// </summary>
	private UnityEngine.GameObject m_stunEffect;

	/// <summary>
	/// What a fielder does each frame; FielderProc switches on it. The values are also used as
	/// numbers: BackUp_1B through BackUp_Home (13–16) map to bases 3 through 0.
	/// </summary>
	public enum Job
	{
		None,
		NormalCatcher,
		SlidingCatcher,
		DivingCatcher,
		DynamicCatcher,
		BackUpCatcher,
		Relayer,
		BaseTager,
		RunnerTager,
		Cover_1B,
		Cover_2B,
		Cover_3B,
		Cover_Home,
		BackUp_1B,
		BackUp_2B,
		BackUp_3B,
		BackUp_Home,
		Thrower,
		BallFollower,
		FakeThrower,
		DockOut,
		Shunner,
		BallFollowerSlow,
		CatcherThrower,
		CatcherBallTaker
	}

	/// <summary>
	/// Play phase. Catching lasts while the batted ball is loose and Throwing starts once a fielder
	/// holds it; None is the idle value set between plays.
	/// </summary>
	public enum State
	{
		Catching,
		Throwing,
		SceneChange,
		Foul,
		None
	}

	/// <summary>
	/// Reason the play is ending. CheckStateProc and SetChangeToota branch on it, and
	/// SetSceneChange never overwrites a GameResult once it has been set.
	/// </summary>
	public enum SceneChangeType
	{
		GroundRuleDouble,
		HomeRun,
		Foul,
		AttackRotation,
		GameResult,
		FourBalls,
		HitByPitched,
		TrainMode,
		None
	}

	/// <summary>
	/// Runtime record for one fielder. pos is the logical position moved by the job handlers, and
	/// the model's transform follows it through SetFielderPos and UpdateFielderPos.
	/// </summary>
	public struct stFielder
	{
		public UnityEngine.Transform fielderPrefab;

		public FielderAniManager fam;

		public UnityEngine.Vector3 pos;

		/// <summary>
		/// Transform position before the last logical step; UpdateFielderPos interpolates from it
		/// during slow motion.
		/// </summary>
		public UnityEngine.Vector3 prePos;

		/// <summary>
		/// Formation start computed by InitFielderPos; pos is reset to it there.
		/// </summary>
		public UnityEngine.Vector3 startPos;

		/// <summary>
		/// job is the current task, secondJob a queued task (cover duty), and beforeJob the last
		/// non-None job that SetJob replaced.
		/// </summary>
		public Fielder.Job job;

		public Fielder.Job secondJob;

		public Fielder.Job beforeJob;

		/// <summary>
		/// Frames the fielder stays passive. FielderProc decrements it on every call and runs the
		/// job only once it goes negative.
		/// </summary>
		public int waitFrame;

		/// <summary>
		/// Makes FielderProc decelerate the fielder to a stop before any job logic runs.
		/// </summary>
		public bool breakingFlag;

		/// <summary>
		/// Facing in degrees from +x toward +z; SetAngle also converts it to the transform's yaw.
		/// </summary>
		public float angle;

		public Fielder.stCatchAniInfo cInfo;

		public Fielder.stThrowAniInfo tInfo;

		/// <summary>
		/// runningFrame counts RunningProc calls and jobFrame counts FielderProc calls since the
		/// last SetJob; both time job-specific steps.
		/// </summary>
		public int runningFrame;

		public int jobFrame;

		/// <summary>
		/// Distance run per frame at full speed. Frame counts such as distance divided by speed
		/// rely on it being non-zero.
		/// </summary>
		public float speed;
	}

	/// <summary>
	/// Plan for one catch. part is the fielder (10 means none), cbPos and cbFrame are the ball's
	/// position and frame at the catch, caPos is where the catch animation starts, dis is the
	/// distance still to cover (negative means the fielder arrives early), moveDis is the straight
	/// distance to run, and runningSpeed is the per-frame speed needed.
	/// </summary>
	public struct stCatchAniInfo
	{
		public FielderCatchingType type;

		public float angle;

		public float dis;

		/// <summary>
		/// Whether the catch succeeds. It is rolled when the catch is planned and may later be
		/// overwritten by the timing prompt or cleared after a fly catch.
		/// </summary>
		public bool bSuc;

		public int part;

		public UnityEngine.Vector3 cbPos;

		public UnityEngine.Vector3 caPos;

		public int cbFrame;

		public byte aniStep;

		public bool stopFlag;

		public float runningSpeed;

		public float moveDis;
	}

	/// <summary>
	/// Plan for one throw. type selects the animation, throwWaitFrame delays its start,
	/// throwAniFrame counts frames into it, and the angles, distance and v0 describe the ball
	/// launched at the release frame toward throwTargetPos.
	/// </summary>
	public struct stThrowAniInfo
	{
		public FielderThrowType type;

		public short throwWaitFrame;

		public float throwAngleX;

		public float throwAngleY;

		public float throwRunningAngleX;

		public float throwDis;

		public int throwAniFrame;

		public float throwV0;

		public UnityEngine.Vector3 throwTargetPos;

		/// <summary>
		/// Marks a flatter throw whose speed is capped. BaseTagCheck clears it for every fielder
		/// before planning.
		/// </summary>
		public bool luckFlag;
	}

	/// <summary>
	/// Result of CatchAniProc for one frame: None before the pre-catch window, CatchBeforeAni
	/// inside it, Catch on the catch frame, and CatchAniEnd once the after-animation has passed or
	/// the fielder already holds the ball.
	/// </summary>
	public enum CatchAniStep
	{
		None,
		CatchBeforeAni,
		Catch,
		CatchAfterAni,
		CatchAniEnd
	}

	private const int FIELDER_NUM = 9;

	/// <summary>
	/// Start-position table read by InitFielderPos as (angle, distance) pairs, nine pairs per
	/// defensive formation.
	/// </summary>
	private readonly ushort[] init_pos = new ushort[]
	{
		90,
		18,
		270,
		2,
		52,
		32,
		128,
		32,
		77,
		44,
		103,
		44,
		118,
		25,
		90,
		25,
		62,
		25,
		90,
		18,
		270,
		2,
		52,
		25,
		128,
		25,
		77,
		36,
		103,
		36,
		118,
		35,
		90,
		35,
		62,
		35,
		90,
		18,
		270,
		2,
		52,
		39,
		128,
		39,
		77,
		52,
		103,
		52,
		118,
		15,
		90,
		15,
		62,
		15,
		90,
		18,
		270,
		2,
		57,
		32,
		133,
		32,
		82,
		44,
		108,
		44,
		123,
		25,
		95,
		25,
		67,
		25,
		90,
		18,
		270,
		2,
		47,
		32,
		123,
		32,
		72,
		44,
		98,
		44,
		113,
		25,
		85,
		25,
		57,
		25,
		90,
		18,
		270,
		2,
		48,
		28,
		132,
		28,
		82,
		44,
		98,
		44,
		118,
		25,
		90,
		25,
		62,
		25
	};

	/// <summary>
	/// Highest ball height at which a normal, dynamic or backup catch can be made.
	/// </summary>
	private const float CATCH_HEIGHT = 1.3f;

	private const float CATCH_DISTANCE = 0f;

	/// <summary>
	/// Jump catches need the ball between these two heights; SetCatcher skips every frame above the
	/// upper one for all catch types.
	/// </summary>
	private const float JUMPCATCH_HEIGHT_MAX = 3.67f;

	private const float JUMPCATCH_HEIGHT_MIN = 2.42f;

	private const float JUMPCATCH_DISTANCE = 0.3f;

	private const float JUMPCATCH_ANGLEY = 15f;

	/// <summary>
	/// Height, reach and launch-angle limits for diving and sliding catches. SetCatcher adds a
	/// per-fielder bonus to the reach distances.
	/// </summary>
	private const float DIVINGCATCH_HEIGHT = 1.25f;

	private const float DIVINGCATCH_DISTANCE = 2f;

	private const float DIVINGCATCH_ANGLEY = 30f;

	private const float SLIDINGCATCH_HEIGHT = 0.6f;

	private const float SLIDINGCATCH_DISTANCE = 1.5f;

	private const float SLIDINGCATCH_ANGLEY = 20f;

	private const float LASER_THROW_MIN_DIS = 28f;

	private const float LASER_THROW_ANG_RATE = 0.4f;

	/// <summary>
	/// Shared hit ball. Every planning method reads its precomputed path, and catch and throw code
	/// reparents it to a hand or glove.
	/// </summary>
	private Ball ball;

	/// <summary>
	/// Starts with no state and frame 0, and captures the defence manager's hit ball once for the
	/// object's lifetime.
	/// </summary>
	public Fielder()
	{
		this.m_state = Fielder.State.None;
		this.m_frame = 0;
		this.ball = DefenceManager.GetInstance().m_hittingBall;
	}

	/// <summary>
	/// Creates each fielder's model on the first call and refreshes its position tag and speed on
	/// every call.
	/// </summary>
	public void FielderLoading()
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			this.SetFielderPrefab(i);
		}
	}

	/// <summary>
	/// Puts every fielder at its formation start facing the origin and standing. InitFielderPos
	/// runs first because SetFielderPos only copies pos onto the model.
	/// </summary>
	public void SetFielder()
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			this.InitFielderPos(i, true);
			this.SetFielderPos(i);
			this.SetTargetAngle(UnityEngine.Vector3.zero, i);
			this.PlayAnimIdle(FielderIdleType.Stand, i, 0f);
		}
	}

	/// <summary>
	/// Shows or hides every fielder except the pitcher.
	/// </summary>
	public void SetFielderOff(bool onoff)
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			if (i != 0)
			{
				this.m_stFielder[i].fielderPrefab.gameObject.SetActive(onoff);
			}
		}
	}

	/// <summary>
	/// Resets per-play state before a new ball: every catch slot and holder index becomes 10, the
	/// state becomes Catching, the throw key is cleared to 4, and the miss, stun and flag fields
	/// are reset.
	/// </summary>
	public void SetCatchBall()
	{
		this.m_realCatchInfo.part = 10;
		this.m_bFlyOut = false;
		this.m_bBunt = false;
		this.m_bFoul = false;
		this.m_bPress = false;
		this.m_state = Fielder.State.Catching;
		this.m_tempState = Fielder.State.None;
		this.throwKeyBase = 4;
		this.m_sceneChangeType = Fielder.SceneChangeType.None;
		this.m_frame = 0;
		this.m_baseCoverMissCount = 0;
		this.m_catchMiss = false;
		this.m_stun = false;
		this.m_normalCatch.part = 10;
		this.m_slidingCatch.part = 10;
		this.m_divingCatch.part = 10;
		this.m_dynamicCatch.part = 10;
		this.m_backUpCatch.part = 10;
		this.m_ballWho = 10;
		this.m_relayerWho = 10;
		this.m_ballTaker = 10;
	}

	/// <summary>
	/// Picks an idle fielder to back up an infield catch. The planned catcher is taken from the
	/// last non-empty slot in the order normal, dynamic, sliding, diving, and the search starts 15
	/// frames after that catch. Only indices 4–8 without a job whose wait ends before the frame are
	/// tried. The first one, by frame and then by index, who can come within 2 units of a ball
	/// below catch height becomes BackUpCatcher.
	/// </summary>
	private void SetBackUpCatcher()
	{
		int startFrame = this.m_normalCatch.cbFrame + 15;
		int catcherPart = -1;
		if (this.m_normalCatch.part != 10)
		{
			startFrame = this.m_normalCatch.cbFrame + 15;
			catcherPart = this.m_normalCatch.part;
		}
		if (this.m_dynamicCatch.part != 10)
		{
			startFrame = this.m_dynamicCatch.cbFrame + 15;
			catcherPart = this.m_dynamicCatch.part;
		}
		if (this.m_slidingCatch.part != 10)
		{
			startFrame = this.m_slidingCatch.cbFrame + 15;
			catcherPart = this.m_slidingCatch.part;
		}
		if (this.m_divingCatch.part != 10)
		{
			startFrame = this.m_divingCatch.cbFrame + 15;
			catcherPart = this.m_divingCatch.part;
		}
		// Backups are planned only for infield catchers (index below 6); -1 means every slot was
		// empty.
		if (catcherPart < 6 && catcherPart != -1)
		{
			// Clamped to the range from the bounce to the last computed frame, so the scan runs at
			// least once. Example: a catch at frame 40 gives 55, and with a bounce at frame 60 the
			// scan starts at 60.
			if (startFrame <= this.ball.m_boundFrame)
			{
				startFrame = this.ball.m_boundFrame;
			}
			if (startFrame > this.ball.m_checkTotalFrame)
			{
				startFrame = this.ball.m_checkTotalFrame;
			}
			for (int i = startFrame; i <= this.ball.m_checkTotalFrame; i++)
			{
				if (this.ball.m_position[i].y <= CATCH_HEIGHT)
				{
					for (int j = 0; j < FIELDER_NUM; j++)
					{
						// The pitcher and catcher never back up, and a fielder still waiting at
						// frame i cannot be there in time.
						if (i > this.m_stFielder[j].waitFrame && this.m_stFielder[j].job == Fielder.Job.None && j != 0 && j != 1)
						{
							if (j >= 4)
							{
								float distance = Common.DistanceXZ(this.m_stFielder[j].pos, this.ball.m_position[i]);
								float distanceRun = this.GetDistanceRun(i - this.m_stFielder[j].waitFrame, j);
								float remainDis = distance - distanceRun;
								// remainDis is the distance left after running from the end of the
								// wait to frame i; 2 units or less counts as reachable. The backup
								// catch is stored with bSuc false.
								if (remainDis <= 2f)
								{
									this.m_backUpCatch.bSuc = false;
									this.m_backUpCatch.part = j;
									this.m_backUpCatch.cbPos.Set(this.ball.m_position[i].x, this.ball.m_position[i].y, this.ball.m_position[i].z);
									this.m_backUpCatch.caPos.Set(this.ball.m_position[i].x, this.ball.m_position[i].y, this.ball.m_position[i].z);
									this.m_backUpCatch.cbFrame = i;
									this.m_backUpCatch.dis = remainDis;
									this.m_backUpCatch.runningSpeed = this.GetFielderSpeed(j);
									this.m_backUpCatch.angle = Common.Angle(this.ball.m_position[i].x - this.m_stFielder[j].pos.x, this.ball.m_position[i].z - this.m_stFielder[j].pos.z);
									this.SetJob(j, Fielder.Job.BackUpCatcher);
									// This break leaves only the fielder loop; the check below
									// ends the frame scan once a backup is found.
									break;
								}
							}
						}
					}
				}
				if (this.m_backUpCatch.part != 10)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Chooses the catchers by scanning the ball's path frame by frame. At each reachable frame, a
	/// position zone limits which fielders may play the ball, and each fielder's remaining distance
	/// (straight distance minus the distance run after his wait) is tested against the jump,
	/// sliding, diving, dynamic and normal catch rules. Afterwards conflicting slots are pruned,
	/// jobs are assigned, special catches are rolled for success, a nearest-fielder fallback
	/// handles balls nobody reaches, idle outfielders follow the ball, and SetCatchAni finalises
	/// the plans.
	/// </summary>
	private void SetCatcher()
	{
		int checkTotalFrame = this.ball.m_checkTotalFrame;
		float nearestDis = 10000f;
		float distance = 0f;
		float distanceRun = 0f;
		float remainDis = 0f;
		float reachLimit = 0f;
		bool searchSpecial = true;
		// Empty slots get frame 10000 so that comparisons with real frames treat them as never
		// happening; the foul check in CheckStateProc relies on this.
		this.m_normalCatch.cbFrame = 10000;
		this.m_dynamicCatch.cbFrame = 10000;
		this.m_divingCatch.cbFrame = 10000;
		this.m_slidingCatch.cbFrame = 10000;
		this.m_normalCatch.type = FielderCatchingType.None;
		this.m_dynamicCatch.type = FielderCatchingType.None;
		this.m_divingCatch.type = FielderCatchingType.None;
		this.m_slidingCatch.type = FielderCatchingType.None;
		this.m_normalCatch.part = 10;
		this.m_dynamicCatch.part = 10;
		this.m_divingCatch.part = 10;
		this.m_slidingCatch.part = 10;
		// Rebuilt for every frame: marks which fielders may play the ball at that frame.
		bool[] canField = new bool[FIELDER_NUM];
		// Every fielder gets 100, so the slide, dive and dynamic reach limits come to 2.0, about
		// 2.67 and about 1.17 units.
		int[] catchBonus = new int[FIELDER_NUM];
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			catchBonus[i] = 100;
		}
		// Starts at frame 5 and skips every frame where the ball is above the highest jump-catch
		// height.
		for (int j = 5; j <= checkTotalFrame; j++)
		{
			if (this.ball.m_position[j].y <= JUMPCATCH_HEIGHT_MAX)
			{
				for (int k = 0; k < FIELDER_NUM; k++)
				{
					canField[k] = false;
				}
				// Zones by the ball's z: beyond 80 only the two outfielders on the ball's x side;
				// 50–80 adds the middle infielders and the corner infielder on that side; 30–50
				// infielders only; 0–30 adds pitcher and catcher; behind z 0 only the corner
				// infielder, pitcher and catcher.
				if (this.ball.m_position[j].z > 80f)
				{
					if (this.ball.m_position[j].x > 0f)
					{
						canField[8] = true;
						canField[7] = true;
					}
					else
					{
						canField[7] = true;
						canField[6] = true;
					}
				}
				else if (this.ball.m_position[j].z > 50f)
				{
					if (this.ball.m_position[j].x > 0f)
					{
						canField[8] = true;
						canField[2] = true;
					}
					else
					{
						canField[6] = true;
						canField[3] = true;
					}
					canField[7] = true;
					canField[5] = true;
					canField[4] = true;
				}
				else if (this.ball.m_position[j].z > 30f)
				{
					if (this.ball.m_position[j].x > 0f)
					{
						canField[2] = true;
					}
					else
					{
						canField[3] = true;
					}
					canField[5] = true;
					canField[4] = true;
				}
				else if (this.ball.m_position[j].z > 0f)
				{
					if (this.ball.m_position[j].x > 0f)
					{
						canField[2] = true;
					}
					else
					{
						canField[3] = true;
					}
					canField[5] = true;
					canField[4] = true;
					canField[0] = true;
					canField[1] = true;
				}
				else
				{
					if (this.ball.m_position[j].x > 0f)
					{
						canField[2] = true;
					}
					else
					{
						canField[3] = true;
					}
					canField[1] = true;
					canField[0] = true;
				}
				// Reset for every frame, so "nearest" compares only fielders at the same frame;
				// across frames the normal slot competes on moveDis.
				nearestDis = 10000f;
				for (int l = 0; l < FIELDER_NUM; l++)
				{
					// A fielder still waiting at frame j cannot reach the ball then.
					if (j > this.m_stFielder[l].waitFrame)
					{
						if (canField[l])
						{
							// Example: 12 units away, speed 0.3, wait 10 and j = 50 gives
							// distanceRun 12 and remainDis 0, an exact arrival.
							distance = Common.DistanceXZ(this.m_stFielder[l].pos, this.ball.m_position[j]);
							distanceRun = this.GetDistanceRun(j - this.m_stFielder[l].waitFrame, l);
							remainDis = distance - distanceRun;
							float margin = 0f;
							float ballSpeed = this.ball.m_velocity[j - 1];
							if (ballSpeed > 10f)
							{
								// Fast balls need a margin: the fielder must arrive early by 0.2 *
								// speed * cos³(launch angle), capped at 5.
								margin = ballSpeed * 0.2f * Common.Cos(this.ball.m_startAngleY) * Common.Cos(this.ball.m_startAngleY) * Common.Cos(this.ball.m_startAngleY);
								if (margin > 5f)
								{
									margin = 5f;
								}
								// reachLimit is the slack a normal catch needs: a negative value
								// means the fielder must be able to run that much farther than
								// necessary. Example: speed 20 with a 0° launch gives margin 4, so
								// remainDis must be -4 or less; within 2 units of the fielder only
								// -1 is required, and slow balls need just 0.
								reachLimit = -margin;
								if (distance < 2f)
								{
									reachLimit = -1f;
								}
							}
							else
							{
								reachLimit = 0f;
							}
							// Special catches are considered only while the batted ball is in play
							// (Hitting status), only for fast balls, and only until the first
							// normal catcher sets searchSpecial false.
							if (DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting)
							{
								if (ballSpeed > 10f)
								{
									if (this.m_slidingCatch.part == 10 && searchSpecial)
									{
										// The fielder must have been running for more than half of
										// the catch animation's lead-in.
										if (j - this.m_stFielder[l].waitFrame > this.m_stFielder[l].fam.GetAniPreFrame(FielderCatchingType.NormalCatch) / 2)
										{
											// Jump catch: the ball passes within 2 units, is
											// reached early, is above the lower jump height (and
											// below the upper one, since higher frames are
											// skipped), comes from a launch under 20°, and the
											// fielder is an infielder or the pitcher.
											if (distance < 2f && remainDis <= 0f && this.ball.m_position[j].y > JUMPCATCH_HEIGHT_MIN && this.ball.m_startAngleY < 20f && (l == 2 || l == 4 || l == 3 || l == 5 || l == 0))
											{
												this.m_slidingCatch.part = l;
												this.m_slidingCatch.cbFrame = j;
												this.m_slidingCatch.dis = remainDis;
												this.m_slidingCatch.moveDis = distance;
												this.m_slidingCatch.type = FielderCatchingType.JumpCatch;
											}
											else if (j <= this.ball.m_boundFrame && l != 0)
											{
												// Sliding catch before the bounce, not by the
												// pitcher. On fair-angle balls only the catcher and
												// indices above 3 qualify; the ball must be at most
												// 0.6 high, within the slide reach, and come from a
												// launch steeper than 20°.
												if (this.ball.m_bFoulAngle || l > 3 || l == 1)
												{
													if (this.ball.m_position[j].y <= SLIDINGCATCH_HEIGHT && remainDis <= SLIDINGCATCH_DISTANCE + catchBonus[l] / 200f && this.ball.m_startAngleY > SLIDINGCATCH_ANGLEY)
													{
														float angle = Common.Angle(this.ball.m_position[j].x - this.m_stFielder[l].pos.x, this.ball.m_position[j].z - this.m_stFielder[l].pos.z);
														this.m_slidingCatch.part = l;
														this.m_slidingCatch.cbFrame = j;
														this.m_slidingCatch.dis = remainDis;
														this.m_slidingCatch.moveDis = distance;
														this.m_slidingCatch.type = FielderCatchingType.SlidingCatch;
													}
												}
											}
										}
									}
									if (this.m_divingCatch.part == 10 && searchSpecial && this.ball.m_position[j].y <= DIVINGCATCH_HEIGHT)
									{
										// Same lead-in rule, measured with the diving animation's
										// lead-in.
										if (j - this.m_stFielder[l].waitFrame > this.m_stFielder[l].fam.GetAniPreFrame(FielderCatchingType.DivingCatch) / 2)
										{
											// Infielders may dive at any frame; outfielders only
											// before the bounce. The pitcher and catcher never
											// dive.
											if (l == 2 || l == 4 || l == 3 || l == 5 || (j <= this.ball.m_boundFrame && (l == 7 || l == 6 || l == 8)))
											{
												// A dive is for a ball just out of reach: remainDis
												// must be positive but within the dive reach, and
												// the launch at most 30°.
												if (remainDis <= DIVINGCATCH_DISTANCE + catchBonus[l] / 150f && remainDis > 0f && this.ball.m_startAngleY <= DIVINGCATCH_ANGLEY)
												{
													float angle = Common.Angle(this.ball.m_position[j].x - this.m_stFielder[l].pos.x, this.ball.m_position[j].z - this.m_stFielder[l].pos.z);
													// Only lateral dives: the direction from fielder to
													// ball must be within 30° of the +x or -x axis; any
													// other direction leaves the slot empty.
													if (UnityEngine.Mathf.Abs(angle) < 30f)
													{
														this.m_divingCatch.part = l;
														this.m_divingCatch.cbPos.Set(this.ball.m_position[j].x, this.ball.m_position[j].y, this.ball.m_position[j].z);
														this.m_divingCatch.cbFrame = j;
														this.m_divingCatch.dis = remainDis;
														this.m_divingCatch.moveDis = distance;
														this.m_divingCatch.bSuc = true;
														this.m_divingCatch.angle = angle;
														this.m_divingCatch.type = FielderCatchingType.DivingCatch;
													}
													else if (UnityEngine.Mathf.Abs(angle) > 150f)
													{
														this.m_divingCatch.part = l;
														this.m_divingCatch.cbPos.Set(this.ball.m_position[j].x, this.ball.m_position[j].y, this.ball.m_position[j].z);
														this.m_divingCatch.cbFrame = j;
														this.m_divingCatch.dis = remainDis;
														this.m_divingCatch.moveDis = distance;
														this.m_divingCatch.bSuc = true;
														this.m_divingCatch.angle = angle;
														this.m_divingCatch.type = FielderCatchingType.DivingCatch;
													}
												}
											}
										}
									}
									// Dynamic (running) catch: ball below catch height, fielder
									// more than 1.5 away but able to come within about 1.17 units.
									// A fielder who already has a slide or dive before the bounce
									// cannot take a dynamic catch after it.
									if (this.m_dynamicCatch.part == 10 && searchSpecial && this.ball.m_position[j].y < CATCH_HEIGHT && (l != this.m_slidingCatch.part || j <= this.ball.m_boundFrame || this.m_slidingCatch.cbFrame > this.ball.m_boundFrame) && (l != this.m_divingCatch.part || j <= this.ball.m_boundFrame || this.m_divingCatch.cbFrame > this.ball.m_boundFrame) && 
										j - this.m_stFielder[l].waitFrame > this.m_stFielder[l].fam.GetAniPreFrame(FielderCatchingType.NormalCatch) / 2 && 
										remainDis <= 0.5f + catchBonus[l] / 150f && distance > 1.5f && this.ball.m_position[j].y < CATCH_HEIGHT)
									{
										// A dynamic catch replaces the same fielder's slide or
										// dive planned after the bounce.
										if (this.m_divingCatch.part == l && this.m_divingCatch.cbFrame > this.ball.m_boundFrame)
										{
											this.m_divingCatch.part = 10;
										}
										if (this.m_slidingCatch.part == l && this.m_slidingCatch.cbFrame > this.ball.m_boundFrame)
										{
											this.m_slidingCatch.part = 10;
										}
										this.m_dynamicCatch.part = l;
										this.m_dynamicCatch.cbFrame = j;
										this.m_dynamicCatch.dis = remainDis;
										this.m_dynamicCatch.moveDis = distance;
									}
								}
							}
							// Normal catch: reached with the required slack, nearer than any
							// earlier fielder at this frame, and at catchable height.
							if (remainDis <= reachLimit && distance < nearestDis && this.ball.m_position[j].y <= CATCH_HEIGHT)
							{
								// A catch on the fly makes every special catch unnecessary. After
								// the bounce, only this fielder's own post-bounce specials planned
								// no more than 30 frames earlier are dropped.
								if (j <= this.ball.m_boundFrame)
								{
									this.m_slidingCatch.part = 10;
									this.m_divingCatch.part = 10;
									this.m_dynamicCatch.part = 10;
								}
								else
								{
									if (this.m_slidingCatch.part == l && this.m_slidingCatch.cbFrame > this.ball.m_boundFrame && this.m_slidingCatch.cbFrame >= j - 30)
									{
										this.m_slidingCatch.part = 10;
									}
									if (this.m_divingCatch.part == l && this.m_divingCatch.cbFrame > this.ball.m_boundFrame && this.m_divingCatch.cbFrame >= j - 30)
									{
										this.m_divingCatch.part = 10;
									}
									if (this.m_dynamicCatch.part == l && this.m_dynamicCatch.cbFrame > this.ball.m_boundFrame && this.m_dynamicCatch.cbFrame >= j - 30)
									{
										this.m_dynamicCatch.part = 10;
									}
								}
								// A fielder already holding a slot cannot also take the normal
								// slot.
								if (l != this.m_slidingCatch.part && l != this.m_divingCatch.part && l != this.m_dynamicCatch.part && l != this.m_normalCatch.part)
								{
									if (this.m_normalCatch.part != 10)
									{
										// An existing normal catch may be replaced if it lies
										// after the bounce, or if both are fly catches and the new
										// fielder is at most 5 units farther away.
										if (this.m_normalCatch.cbFrame > this.ball.m_boundFrame || (this.m_normalCatch.cbFrame <= this.ball.m_boundFrame && j <= this.ball.m_boundFrame && distance - 5f < this.m_normalCatch.moveDis))
										{
											// Position preference: the second baseman takes over
											// from the first baseman, the shortstop from the third
											// baseman, and any of those four from the pitcher.
											if ((this.m_normalCatch.part == 2 && l == 4) || (this.m_normalCatch.part == 3 && l == 5) || (this.m_normalCatch.part == 0 && l == 2) || (this.m_normalCatch.part == 0 && l == 3) || (this.m_normalCatch.part == 0 && l == 5) || (this.m_normalCatch.part == 0 && l == 4))
											{
												searchSpecial = false;
												this.m_normalCatch.part = l;
												this.m_normalCatch.cbFrame = j;
												this.m_normalCatch.dis = remainDis;
												this.m_normalCatch.moveDis = distance;
												nearestDis = distance;
											}
											else if (this.m_normalCatch.moveDis > distance)
											{
												// Otherwise the replacement must have the shorter
												// run.
												searchSpecial = false;
												this.m_normalCatch.part = l;
												this.m_normalCatch.cbFrame = j;
												this.m_normalCatch.dis = remainDis;
												this.m_normalCatch.moveDis = distance;
												nearestDis = distance;
											}
										}
									}
									else
									{
										// The first normal catcher found ends the special-catch
										// search for all later frames.
										searchSpecial = false;
										this.m_normalCatch.part = l;
										this.m_normalCatch.cbFrame = j;
										this.m_normalCatch.dis = remainDis;
										this.m_normalCatch.moveDis = distance;
										nearestDis = distance;
									}
								}
							}
						}
					}
				}
			}
			// Stops once a normal catcher exists. A first or third baseman keeps the scan going
			// for 25 more frames, so the middle infielder can take over through the preference
			// rule.
			if (this.m_normalCatch.part != 10 && (this.m_normalCatch.part != 2 || j > this.m_normalCatch.cbFrame + 25) && (this.m_normalCatch.part != 3 || j > this.m_normalCatch.cbFrame + 25))
			{
				break;
			}
		}
		// When the middle infielder is the normal catcher, a post-bounce special catch by the
		// corner infielder on the same side is dropped unless it comes more than 30 frames
		// earlier.
		if (this.m_dynamicCatch.part == 2 && this.m_normalCatch.part == 4 && this.m_dynamicCatch.cbFrame > this.ball.m_boundFrame && this.m_dynamicCatch.cbFrame > this.m_normalCatch.cbFrame - 30)
		{
			this.m_dynamicCatch.part = 10;
		}
		if (this.m_slidingCatch.part == 2 && this.m_normalCatch.part == 4 && this.m_slidingCatch.cbFrame > this.ball.m_boundFrame && this.m_slidingCatch.cbFrame > this.m_normalCatch.cbFrame - 30)
		{
			this.m_slidingCatch.part = 10;
		}
		if (this.m_divingCatch.part == 2 && this.m_normalCatch.part == 4 && this.m_divingCatch.cbFrame > this.ball.m_boundFrame && this.m_divingCatch.cbFrame > this.m_normalCatch.cbFrame - 30)
		{
			this.m_divingCatch.part = 10;
		}
		if (this.m_dynamicCatch.part == 3 && this.m_normalCatch.part == 5 && this.m_dynamicCatch.cbFrame > this.ball.m_boundFrame && this.m_dynamicCatch.cbFrame > this.m_normalCatch.cbFrame - 30)
		{
			this.m_dynamicCatch.part = 10;
		}
		if (this.m_slidingCatch.part == 3 && this.m_normalCatch.part == 5 && this.m_slidingCatch.cbFrame > this.ball.m_boundFrame && this.m_slidingCatch.cbFrame > this.m_normalCatch.cbFrame - 30)
		{
			this.m_slidingCatch.part = 10;
		}
		if (this.m_divingCatch.part == 3 && this.m_normalCatch.part == 5 && this.m_divingCatch.cbFrame > this.ball.m_boundFrame && this.m_divingCatch.cbFrame > this.m_normalCatch.cbFrame - 30)
		{
			this.m_divingCatch.part = 10;
		}
		// Jobs go only to fielders without a job. A special catch needs to be on the fly or more
		// than 15 frames ahead of the normal catch; with no normal catch its frame of 10000 always
		// allows it.
		if (this.m_normalCatch.part != 10 && this.m_stFielder[this.m_normalCatch.part].job == Fielder.Job.None)
		{
			this.SetJob(this.m_normalCatch.part, Fielder.Job.NormalCatcher);
		}
		if (this.m_dynamicCatch.part != 10 && this.m_stFielder[this.m_dynamicCatch.part].job == Fielder.Job.None && (this.m_dynamicCatch.cbFrame <= this.ball.m_boundFrame || this.m_dynamicCatch.cbFrame < this.m_normalCatch.cbFrame - 15))
		{
			this.SetJob(this.m_dynamicCatch.part, Fielder.Job.DynamicCatcher);
		}
		if (this.m_slidingCatch.part != 10 && this.m_stFielder[this.m_slidingCatch.part].job == Fielder.Job.None && (this.m_slidingCatch.cbFrame <= this.ball.m_boundFrame || this.m_slidingCatch.cbFrame < this.m_normalCatch.cbFrame - 15))
		{
			this.SetJob(this.m_slidingCatch.part, Fielder.Job.SlidingCatcher);
		}
		if (this.m_divingCatch.part != 10 && this.m_stFielder[this.m_divingCatch.part].job == Fielder.Job.None && (this.m_divingCatch.cbFrame <= this.ball.m_boundFrame || this.m_divingCatch.cbFrame < this.m_normalCatch.cbFrame - 15))
		{
			this.SetJob(this.m_divingCatch.part, Fielder.Job.DivingCatcher);
		}
		// Empties any slot whose fielder did not get the matching job, for example one fielder
		// chosen for two slots.
		if (this.m_normalCatch.part != 10 && this.m_stFielder[this.m_normalCatch.part].job != Fielder.Job.NormalCatcher)
		{
			this.m_normalCatch.part = 10;
		}
		if (this.m_dynamicCatch.part != 10 && this.m_stFielder[this.m_dynamicCatch.part].job != Fielder.Job.DynamicCatcher)
		{
			this.m_dynamicCatch.part = 10;
		}
		if (this.m_slidingCatch.part != 10 && this.m_stFielder[this.m_slidingCatch.part].job != Fielder.Job.SlidingCatcher)
		{
			this.m_slidingCatch.part = 10;
		}
		if (this.m_divingCatch.part != 10 && this.m_stFielder[this.m_divingCatch.part].job != Fielder.Job.DivingCatcher)
		{
			this.m_divingCatch.part = 10;
		}
		// The pitcher's reaction is delayed 5 frames unless he is the normal, sliding or dynamic
		// catcher.
		if (this.m_slidingCatch.part != 0 && this.m_dynamicCatch.part != 0 && this.m_normalCatch.part != 0)
		{
			this.m_stFielder[0].waitFrame += 5;
		}
		// Normal catches always succeed; only the special catches below are rolled.
		if (this.m_normalCatch.part != 10)
		{
			this.m_normalCatch.bSuc = true;
			int catchFrame = this.m_normalCatch.cbFrame;
			// The catch frame can exceed the computed path, so the lookup is clamped to the last
			// computed frame.
			if (catchFrame > this.ball.m_checkTotalFrame)
			{
				catchFrame = this.ball.m_checkTotalFrame;
			}
			float angle = Common.Angle(this.ball.m_position[catchFrame].x - this.m_stFielder[this.m_normalCatch.part].pos.x, this.ball.m_position[catchFrame].z - this.m_stFielder[this.m_normalCatch.part].pos.z);
			this.m_normalCatch.cbPos.Set(this.ball.m_position[catchFrame].x, this.ball.m_position[catchFrame].y, this.ball.m_position[catchFrame].z);
			this.m_normalCatch.caPos.Set(this.ball.m_position[catchFrame].x, this.ball.m_position[catchFrame].y, this.ball.m_position[catchFrame].z);
			this.m_normalCatch.angle = angle;
		}
		// Dynamic catches succeed on a 75 ratio roll, and sliding and diving on 50; ability is
		// passed but the rate methods ignore it.
		if (this.m_dynamicCatch.part != 10)
		{
			int ability = 100;
			this.m_dynamicCatch.bSuc = this.GetDynamicCatchRate(ability, this.m_dynamicCatch.part);
			float angle = Common.Angle(this.ball.m_position[this.m_dynamicCatch.cbFrame].x - this.m_stFielder[this.m_dynamicCatch.part].pos.x, this.ball.m_position[this.m_dynamicCatch.cbFrame].z - this.m_stFielder[this.m_dynamicCatch.part].pos.z);
			this.m_dynamicCatch.cbPos.Set(this.ball.m_position[this.m_dynamicCatch.cbFrame].x, this.ball.m_position[this.m_dynamicCatch.cbFrame].y, this.ball.m_position[this.m_dynamicCatch.cbFrame].z);
			this.m_dynamicCatch.caPos.Set(this.ball.m_position[this.m_dynamicCatch.cbFrame].x, this.ball.m_position[this.m_dynamicCatch.cbFrame].y, this.ball.m_position[this.m_dynamicCatch.cbFrame].z);
			this.m_dynamicCatch.angle = angle;
		}
		if (this.m_slidingCatch.part != 10)
		{
			int ability = 0;
			this.m_slidingCatch.bSuc = this.GetSlidingCatchRate(ability, this.m_slidingCatch.part);
			this.m_slidingCatch.cbPos = this.ball.m_position[this.m_slidingCatch.cbFrame];
			this.m_slidingCatch.caPos = this.ball.m_position[this.m_slidingCatch.cbFrame];
			float angle = Common.Angle(this.m_slidingCatch.cbPos.x - this.m_stFielder[this.m_slidingCatch.part].pos.x, this.m_slidingCatch.cbPos.z - this.m_stFielder[this.m_slidingCatch.part].pos.z);
			this.m_slidingCatch.angle = angle;
		}
		if (this.m_divingCatch.part != 10)
		{
			int ability = 100;
			this.m_divingCatch.bSuc = this.GetDivingCatchRate(ability, this.m_divingCatch.part);
			this.m_divingCatch.caPos.Set(this.ball.m_position[this.m_divingCatch.cbFrame].x, this.ball.m_position[this.m_divingCatch.cbFrame].y, this.ball.m_position[this.m_divingCatch.cbFrame].z);
			this.m_divingCatch.cbPos.Set(this.ball.m_position[this.m_divingCatch.cbFrame].x, this.ball.m_position[this.m_divingCatch.cbFrame].y, this.ball.m_position[this.m_divingCatch.cbFrame].z);
		}
		// Fallback when no slot was filled and the ball is not over the fence or foul: the nearest
		// fielder without a job goes to the ball's last computed position for a hand pickup. If no
		// fielder is free, the pitcher is used.
		if (this.m_dynamicCatch.part == 10 && this.m_slidingCatch.part == 10 && this.m_divingCatch.part == 10 && this.m_normalCatch.part == 10 && this.ball.m_ballCheckResult != Ball.FENCERELSULT.FoulOver && this.ball.m_ballCheckResult != Ball.FENCERELSULT.GroundRuleDouble && this.ball.m_ballCheckResult != Ball.FENCERELSULT.HomeRun)
		{
			this.m_normalCatch.cbPos.Set(this.ball.m_position[this.ball.m_checkTotalFrame].x, this.ball.m_position[this.ball.m_checkTotalFrame].y, this.ball.m_position[this.ball.m_checkTotalFrame].z);
			this.m_normalCatch.part = 0;
			nearestDis = 10000f;
			for (int m = 0; m < FIELDER_NUM; m++)
			{
				if (this.m_stFielder[m].job == Fielder.Job.None)
				{
					remainDis = Common.DistanceXZ(this.m_normalCatch.cbPos, this.m_stFielder[m].pos);
					if (remainDis < nearestDis)
					{
						nearestDis = remainDis;
						float angle = Common.Angle(this.m_normalCatch.cbPos.x - this.m_stFielder[m].pos.x, this.m_normalCatch.cbPos.z - this.m_stFielder[m].pos.z);
						this.m_normalCatch.bSuc = true;
						this.m_normalCatch.part = m;
						this.m_normalCatch.dis = remainDis;
						this.m_normalCatch.moveDis = remainDis;
						this.m_normalCatch.angle = angle;
						this.m_normalCatch.type = FielderCatchingType.HandCatch;
					}
				}
			}
			this.SetJob((GEnum.DEFENCEPOSION)this.m_normalCatch.part, Fielder.Job.NormalCatcher);
			// Example: 12 units at speed 0.4 gives 30 frames, added to the ball's current frame
			// and the fielder's wait.
			this.m_normalCatch.cbFrame = Common.RoundToInt(this.m_normalCatch.dis / this.GetFielderSpeed(this.m_normalCatch.part)) + this.ball.m_frame + this.m_stFielder[this.m_normalCatch.part].waitFrame;
		}
		// A planned successful catch cancels a ground-rule double.
		if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.GroundRuleDouble && ((this.m_slidingCatch.part != 10 && this.m_slidingCatch.bSuc) || (this.m_normalCatch.part != 10 && this.m_normalCatch.bSuc) || (this.m_dynamicCatch.part != 10 && this.m_dynamicCatch.bSuc) || (this.m_divingCatch.part != 10 && this.m_divingCatch.bSuc)))
		{
			this.ball.m_ballCheckResult = Ball.FENCERELSULT.None;
		}
		// Distance of the bounce point from the origin; home runs bouncing beyond 130 send the
		// outfielders on the slow follow.
		float boundDis = Common.DistanceXZ(UnityEngine.Vector3.zero, this.ball.m_position[this.ball.m_boundFrame]);
		// Outfielders without a job trot after the ball.
		if (this.m_stFielder[6].job == Fielder.Job.None)
		{
			if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun && boundDis > 130f)
			{
				this.SetJob(GEnum.DEFENCEPOSION.LF, Fielder.Job.BallFollowerSlow);
			}
			else
			{
				this.SetJob(GEnum.DEFENCEPOSION.LF, Fielder.Job.BallFollower);
			}
		}
		if (this.m_stFielder[8].job == Fielder.Job.None)
		{
			if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun && boundDis > 130f)
			{
				this.SetJob(GEnum.DEFENCEPOSION.RF, Fielder.Job.BallFollowerSlow);
			}
			else
			{
				this.SetJob(GEnum.DEFENCEPOSION.RF, Fielder.Job.BallFollower);
			}
		}
		if (this.m_stFielder[7].job == Fielder.Job.None)
		{
			if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun && boundDis > 130f)
			{
				this.SetJob(GEnum.DEFENCEPOSION.CF, Fielder.Job.BallFollowerSlow);
			}
			else
			{
				this.SetJob(GEnum.DEFENCEPOSION.CF, Fielder.Job.BallFollower);
			}
		}
		// For balls hit toward angle over 180 the catcher follows.
		if (this.m_stFielder[1].job == Fielder.Job.None && this.ball.m_startAngleX > 180f)
		{
			if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun && boundDis > 35f)
			{
				this.SetJob(GEnum.DEFENCEPOSION.C, Fielder.Job.BallFollowerSlow);
			}
			else
			{
				this.SetJob(GEnum.DEFENCEPOSION.C, Fielder.Job.BallFollower);
			}
		}
		this.SetCatchAni();
	}

	private bool GetBaseCatchRate(int ability)
	{
		if (ability > 150)
		{
			return true;
		}
		float amplitude = 5f;
		float center = 98f;
		float angleStep = 0.695f;
		if (ability < 20)
		{
			ability = 20;
		}
		int ratio = Common.RoundToInt(Common.Sin((ability - 20) * angleStep) * amplitude + center);
		return DefenceManager.GetRandomRatio(ratio);
	}

	private bool GetDynamicCatchRate(int ability, int part)
	{
		return Common.RandRatio(75f);
	}

	private bool GetDivingCatchRate(int ability, int part)
	{
		return Common.RandRatio(50f);
	}

	private bool GetSlidingCatchRate(int ability, int part)
	{
		return Common.RandRatio(50f);
	}

	/// <summary>
	/// Picks the taker's catch type by height: below 0.3 a hand catch, otherwise a normal catch.
	/// </summary>
	private void SetCatchAniEtc(int part)
	{
		if (this.m_stFielder[part].cInfo.cbPos.y < 0.3f)
		{
			this.m_stFielder[part].cInfo.type = FielderCatchingType.HandCatch;
		}
		else if (this.m_stFielder[part].cInfo.cbPos.y < CATCH_HEIGHT)
		{
			this.m_stFielder[part].cInfo.type = FielderCatchingType.NormalCatch;
		}
		else
		{
			this.m_stFielder[part].cInfo.type = FielderCatchingType.NormalCatch;
		}
	}

	/// <summary>
	/// Chooses the animation type for each filled slot, adjusts the fielder's wait so the lead-in
	/// ends on the catch frame, and sets the animation start point and running speed through
	/// SetCatchAniPos.
	/// </summary>
	private void SetCatchAni()
	{
		if (this.m_normalCatch.part != 10)
		{
			// Ground balls (lower than 0.5, after the bounce) get a ground-ball type; everything
			// else is a normal catch.
			if (this.m_normalCatch.cbPos.y < 0.5 && this.m_normalCatch.cbFrame > this.ball.m_boundFrame)
			{
				// The catch frame can lie past the computed path, so the speed lookup is clamped.
				float ballSpeed = 0f;
				if (this.m_normalCatch.cbFrame > this.ball.m_checkTotalFrame)
				{
					ballSpeed = this.ball.m_velocity[this.ball.m_checkTotalFrame];
				}
				else
				{
					ballSpeed = this.ball.m_velocity[this.m_normalCatch.cbFrame];
				}
				if (this.m_normalCatch.cbPos.y < 0.3f && ballSpeed < 5f)
				{
					// A slow, very low ball is picked up by hand. Arriving more than 2 units early
					// gives a front pickup.
					this.m_normalCatch.type = FielderCatchingType.HandCatch;
				}
				else if (this.m_normalCatch.dis < -2f)
				{
					this.m_normalCatch.type = FielderCatchingType.GroundBallCatch_F;
				}
				else if (UnityEngine.Mathf.Abs(this.m_normalCatch.angle) < 20f)
				{
					// Ball about straight along +x (under 20°) or -x (over 160°) takes the side
					// pickup; the side is mirrored for left-handed throwers. Other directions use
					// the front pickup.
					if (!this.m_stFielder[this.m_normalCatch.part].fam.m_bThrowLeftHand)
					{
						this.m_normalCatch.type = FielderCatchingType.GroundBallCatch_L;
					}
					else
					{
						this.m_normalCatch.type = FielderCatchingType.GroundBallCatch_R;
					}
				}
				else if (UnityEngine.Mathf.Abs(this.m_normalCatch.angle) > 160f)
				{
					if (!this.m_stFielder[this.m_normalCatch.part].fam.m_bThrowLeftHand)
					{
						this.m_normalCatch.type = FielderCatchingType.GroundBallCatch_R;
					}
					else
					{
						this.m_normalCatch.type = FielderCatchingType.GroundBallCatch_L;
					}
				}
				else
				{
					this.m_normalCatch.type = FielderCatchingType.GroundBallCatch_F;
				}
			}
			else
			{
				this.m_normalCatch.type = FielderCatchingType.NormalCatch;
			}
			// Fly catches start 15 frames sooner. High arcs (peak above 5 or launch above 25°)
			// with an early arrival and a catch above 1.2 use the fly-ball animation.
			if (this.m_normalCatch.cbFrame <= this.ball.m_boundFrame)
			{
				this.m_stFielder[this.m_normalCatch.part].waitFrame -= 15;
				if (Common.GetArcMaxHeight(this.ball.m_startV, this.ball.m_startAngleY, Ball.GRAVITY) > 5f || this.ball.m_startAngleY > 25f)
				{
					if (this.m_normalCatch.dis < -2f && this.m_normalCatch.cbPos.y > 1.2f)
					{
						this.m_normalCatch.type = FielderCatchingType.FlyBallCatch;
					}
				}
			}
			// GetCatchAniWaitFrame reads the wait just adjusted above, so the 15-frame reduction
			// feeds into it.
			this.m_stFielder[this.m_normalCatch.part].waitFrame = this.GetCatchAniWaitFrame(this.m_normalCatch);
			this.m_normalCatch = this.SetCatchAniPos(this.m_normalCatch, this.m_stFielder[this.m_normalCatch.part].pos, this.m_stFielder[this.m_normalCatch.part].waitFrame);
		}
		if (this.m_dynamicCatch.part != 10)
		{
			this.m_dynamicCatch.type = FielderCatchingType.NormalCatch;
			// Same ground-ball choice for the running catch, with a 25°/155° band and the running
			// variants.
			if (this.m_dynamicCatch.cbPos.y < 0.5 && this.m_dynamicCatch.cbFrame > this.ball.m_boundFrame)
			{
				float ballSpeed = 0f;
				if (this.m_dynamicCatch.cbFrame > this.ball.m_checkTotalFrame)
				{
					ballSpeed = this.ball.m_velocity[this.ball.m_checkTotalFrame];
				}
				else
				{
					ballSpeed = this.ball.m_velocity[this.m_dynamicCatch.cbFrame];
				}
				if (this.m_dynamicCatch.dis < -2f)
				{
					this.m_dynamicCatch.type = FielderCatchingType.GroundBallCatch_Run_F;
				}
				else if (UnityEngine.Mathf.Abs(this.m_dynamicCatch.angle) < 25f)
				{
					if (!this.m_stFielder[this.m_dynamicCatch.part].fam.m_bThrowLeftHand)
					{
						this.m_dynamicCatch.type = FielderCatchingType.GroundBallCatch_Run_L;
					}
					else
					{
						this.m_dynamicCatch.type = FielderCatchingType.GroundBallCatch_Run_R;
					}
				}
				else if (UnityEngine.Mathf.Abs(this.m_dynamicCatch.angle) > 155f)
				{
					if (!this.m_stFielder[this.m_dynamicCatch.part].fam.m_bThrowLeftHand)
					{
						this.m_dynamicCatch.type = FielderCatchingType.GroundBallCatch_Run_R;
					}
					else
					{
						this.m_dynamicCatch.type = FielderCatchingType.GroundBallCatch_Run_L;
					}
				}
				else
				{
					this.m_dynamicCatch.type = FielderCatchingType.GroundBallCatch_Run_F;
				}
			}
			this.m_stFielder[this.m_dynamicCatch.part].waitFrame = this.GetCatchAniWaitFrame(this.m_dynamicCatch);
			this.m_dynamicCatch = this.SetCatchAniPos(this.m_dynamicCatch, this.m_stFielder[this.m_dynamicCatch.part].pos, this.m_stFielder[this.m_dynamicCatch.part].waitFrame);
		}
		if (this.m_slidingCatch.part != 10)
		{
			// Jump catches (stored in this slot) cut the wait by the frames of slack the fielder
			// has beyond the lead-in, floored at 0. Example: lead-in 10, speed 0.3, dis -1 gives
			// (3 - 1) / 0.3 = 6 frames off the wait.
			if (this.m_slidingCatch.dis > -(float)this.m_stFielder[this.m_slidingCatch.part].fam.GetAniPreFrame(FielderCatchingType.JumpCatch) * this.GetFielderSpeed(this.m_slidingCatch.part))
			{
				int slackFrame = (int)((this.m_stFielder[this.m_slidingCatch.part].fam.GetAniPreFrame(FielderCatchingType.JumpCatch) * this.GetFielderSpeed(this.m_slidingCatch.part) + this.m_slidingCatch.dis) / this.GetFielderSpeed(this.m_slidingCatch.part));
				this.m_stFielder[this.m_slidingCatch.part].waitFrame -= slackFrame;
				if (this.m_stFielder[this.m_slidingCatch.part].waitFrame < 0)
				{
					this.m_stFielder[this.m_slidingCatch.part].waitFrame = 0;
				}
			}
			this.m_slidingCatch = this.SetCatchAniPos(this.m_slidingCatch, this.m_stFielder[this.m_slidingCatch.part].pos, this.m_stFielder[this.m_slidingCatch.part].waitFrame);
		}
		if (this.m_divingCatch.part != 10)
		{
			this.m_divingCatch = this.SetCatchAniPos(this.m_divingCatch, this.m_stFielder[this.m_divingCatch.part].pos, this.m_stFielder[this.m_divingCatch.part].waitFrame);
		}
	}

	/// <summary>
	/// Trims the fielder's wait so that wait + lead-in + run time fits before the catch frame,
	/// floored at 0. Example: lead-in 10, moveDis 9, speed 0.3 and wait 20 total 60; with a catch
	/// at frame 50 the wait drops by 10.
	/// </summary>
	private int GetCatchAniWaitFrame(Fielder.stCatchAniInfo info)
	{
		int waitFrame = this.m_stFielder[info.part].waitFrame;
		if (this.m_stFielder[info.part].fam.GetAniPreFrame(info.type) + info.moveDis / this.m_stFielder[info.part].speed + waitFrame > info.cbFrame)
		{
			waitFrame -= (int)(this.m_stFielder[info.part].fam.GetAniPreFrame(info.type) + info.moveDis / this.m_stFielder[info.part].speed + waitFrame) - info.cbFrame;
		}
		if (waitFrame < 0)
		{
			waitFrame = 0;
		}
		return waitFrame;
	}

	/// <summary>
	/// Returns the slot with caPos set back from the catch point along the fielder's approach by a
	/// type-specific amount, and runningSpeed set to that distance divided by the frames left after
	/// the current ball frame, the wait and the animation lead-in. The denominator must stay
	/// positive for the speed to make sense.
	/// </summary>
	private Fielder.stCatchAniInfo SetCatchAniPos(Fielder.stCatchAniInfo info, UnityEngine.Vector3 startPos, int waitFrame)
	{
		info.runningSpeed = this.GetFielderSpeed(info.part);
		info.caPos.x = info.cbPos.x;
		info.caPos.z = info.cbPos.z;
		// From here on waitFrame also includes the animation lead-in.
		waitFrame += this.m_stFielder[info.part].fam.GetAniPreFrame(info.type);
		switch (info.type)
		{
		case FielderCatchingType.JumpCatch:
			// Jump catches start right under the ball.
			info.runningSpeed = Common.DistanceXZ(startPos, info.caPos) / (info.cbFrame - this.ball.m_frame - waitFrame);
			break;
		case FielderCatchingType.DivingCatch:
			// caPos = cbPos minus (cos, sin)·offset: the animation starts offset units short of
			// the ball on the fielder's line of approach (3 for a dive, 2.5 for a slide, 0.4 for
			// standing pickups, 1.5 for running pickups).
			info.caPos.x = info.cbPos.x - Common.Cos(info.angle) * 3f;
			info.caPos.z = info.cbPos.z - Common.Sin(info.angle) * 3f;
			info.runningSpeed = Common.DistanceXZ(startPos, info.caPos) / (info.cbFrame - this.ball.m_frame - waitFrame);
			break;
		case FielderCatchingType.SlidingCatch:
			info.caPos.x = info.cbPos.x - Common.Cos(info.angle) * 2.5f;
			info.caPos.z = info.cbPos.z - Common.Sin(info.angle) * 2.5f;
			info.runningSpeed = Common.DistanceXZ(startPos, info.caPos) / (info.cbFrame - this.ball.m_frame - waitFrame);
			break;
		case FielderCatchingType.GroundBallCatch_R:
		case FielderCatchingType.GroundBallCatch_L:
		case FielderCatchingType.HandCatch:
			info.caPos.x = info.cbPos.x - Common.Cos(info.angle) * 0.4f;
			info.caPos.z = info.cbPos.z - Common.Sin(info.angle) * 0.4f;
			info.runningSpeed = Common.DistanceXZ(startPos, info.caPos) / (info.cbFrame - this.ball.m_frame - waitFrame);
			break;
		case FielderCatchingType.GroundBallCatch_Run_F:
		case FielderCatchingType.GroundBallCatch_Run_R:
		case FielderCatchingType.GroundBallCatch_Run_L:
			info.caPos.x = info.cbPos.x - Common.Cos(info.angle) * 1.5f;
			info.caPos.z = info.cbPos.z - Common.Sin(info.angle) * 1.5f;
			info.runningSpeed = Common.DistanceXZ(startPos, info.caPos) / (info.cbFrame - this.ball.m_frame - waitFrame);
			break;
		// Normal catches stand 0.2 behind the ball's next-frame position, and the running speed is
		// only raised, never lowered below full speed. This reads the path at cbFrame + 1.
		default:
		{
			float angle = Common.Angle(this.ball.m_position[info.cbFrame + 1].x - info.cbPos.x, this.ball.m_position[info.cbFrame + 1].z - info.cbPos.z);
			info.caPos.x = info.cbPos.x - Common.Cos(angle) * 0.2f;
			info.caPos.z = info.cbPos.z - Common.Sin(angle) * 0.2f;
			float speed = Common.DistanceXZ(startPos, info.caPos) / (info.cbFrame - this.ball.m_frame - waitFrame);
			if (speed > info.runningSpeed)
			{
				info.runningSpeed = speed;
			}
			break;
		}
		}
		return info;
	}

	/// <summary>
	/// Predicts where a fielder ends up after his current catch-error animation, using the same
	/// offsets SetCatchAniPos puts before the catch point. A running pickup ends 0.5 past the
	/// dynamic slot's start point. ReSetCatcher plans from these positions.
	/// </summary>
	private UnityEngine.Vector3 GetAniEndPos(int part)
	{
		UnityEngine.Vector3 pos = this.m_stFielder[part].pos;
		if ((int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.CatchError) == (int)FielderCatchingType.DivingCatch)
		{
			pos.x += Common.Cos(this.m_stFielder[part].angle) * 3f;
			pos.z += Common.Sin(this.m_stFielder[part].angle) * 3f;
		}
		if ((int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.CatchError) == (int)FielderCatchingType.SlidingCatch)
		{
			pos.x += Common.Cos(this.m_stFielder[part].angle) * 2.5f;
			pos.z += Common.Sin(this.m_stFielder[part].angle) * 2.5f;
		}
		if ((int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.CatchError) == (int)FielderCatchingType.GroundBallCatch_Run_F || (int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.CatchError) == (int)FielderCatchingType.GroundBallCatch_Run_L || (int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.CatchError) == (int)FielderCatchingType.GroundBallCatch_Run_R)
		{
			pos = this.m_dynamicCatch.caPos;
			pos.x += Common.Cos(this.m_stFielder[part].angle) * 0.5f;
			pos.z += Common.Sin(this.m_stFielder[part].angle) * 0.5f;
		}
		return pos;
	}

	/// <summary>
	/// Replans the catch after a miss or reset. It clears every slot and releases all catcher jobs,
	/// then scans post-bounce frames from each fielder's expected animation end position for the
	/// first frame someone can reach. If nobody can, the fielder with the smallest
	/// distance-plus-wait goes to the last computed point. The missing fielder is passed in so he
	/// is not turned away from his own miss.
	/// </summary>
	public void ReSetCatcher(Fielder.stCatchAniInfo missInfo)
	{
		this.m_normalCatch.part = 10;
		this.m_divingCatch.part = 10;
		this.m_slidingCatch.part = 10;
		this.m_dynamicCatch.part = 10;
		this.m_backUpCatch.part = 10;
		this.m_normalCatch.bSuc = true;
		this.m_divingCatch.bSuc = true;
		this.m_slidingCatch.bSuc = true;
		this.m_dynamicCatch.bSuc = true;
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			if (this.m_stFielder[i].job == Fielder.Job.NormalCatcher || this.m_stFielder[i].job == Fielder.Job.DynamicCatcher || this.m_stFielder[i].job == Fielder.Job.SlidingCatcher || this.m_stFielder[i].job == Fielder.Job.DivingCatcher || this.m_stFielder[i].job == Fielder.Job.BackUpCatcher)
			{
				this.SetJob(i, Fielder.Job.None);
			}
		}
		float nearestDis = 1000f;
		// Only frames after the bounce are considered, and never frames the ball has already
		// passed.
		int startFrame = this.ball.m_frame;
		if (startFrame < this.ball.m_boundFrame)
		{
			startFrame = this.ball.m_boundFrame + 1;
		}
		UnityEngine.Vector3[] startPos = new UnityEngine.Vector3[FIELDER_NUM];
		int[] waitFrames = new int[FIELDER_NUM];
		for (int j = 0; j < FIELDER_NUM; j++)
		{
			startPos[j] = this.GetAniEndPos(j);
			waitFrames[j] = this.m_stFielder[j].waitFrame;
		}
		for (int k = startFrame; k <= this.ball.m_checkTotalFrame; k++)
		{
			for (int l = 0; l < FIELDER_NUM; l++)
			{
				if (k - this.ball.m_frame > waitFrames[l])
				{
					float distance = Common.DistanceXZ(startPos[l], this.ball.m_position[k]);
					// Each fielder loses 10 extra frames of running to recover before chasing.
					float distanceRun = this.GetDistanceRun(k - this.ball.m_frame - (waitFrames[l] + 10), l);
					float remainDis = distance - distanceRun;
					float reachLimit;
					// The raw slack is capped at 6 and then halved negative, so for any launch
					// below 90° and speed over 5 the fielder needs 3 units in hand. Example: 30°
					// and speed 8 give about 21600, capped to 6, giving -3. Slower balls allow
					// arriving 0.5 short.
					if (this.ball.m_velocity[k] > 5f)
					{
						if (k > this.ball.m_boundFrame)
						{
							reachLimit = (90f - UnityEngine.Mathf.Abs(this.ball.m_startAngleY)) / 0.0111f * (this.ball.m_velocity[k] * 0.5f);
						}
						else
						{
							reachLimit = (90f - UnityEngine.Mathf.Abs(this.ball.m_startAngleY)) / 0.0111f * (this.ball.m_velocity[k] * 0.5f);
						}
						if (reachLimit > 6f)
						{
							reachLimit = 6f;
						}
						reachLimit *= -0.5f;
					}
					else
					{
						reachLimit = 0.5f;
					}
					// The nearest qualifying fielder at the earliest reachable frame wins, and
					// SetCatchAni is rerun for each improving candidate.
					if (remainDis <= reachLimit && distance < nearestDis && this.ball.m_position[k].y <= CATCH_HEIGHT)
					{
						this.m_normalCatch.bSuc = true;
						this.m_normalCatch.part = l;
						this.m_normalCatch.cbPos.Set(this.ball.m_position[k].x, this.ball.m_position[k].y, this.ball.m_position[k].z);
						this.m_normalCatch.caPos.Set(this.ball.m_position[k].x, this.ball.m_position[k].y, this.ball.m_position[k].z);
						this.m_normalCatch.cbFrame = k;
						this.m_normalCatch.dis = remainDis;
						this.m_normalCatch.moveDis = distance;
						nearestDis = distance;
						this.m_normalCatch.angle = Common.Angle(this.ball.m_position[k].x - startPos[l].x, this.ball.m_position[k].z - startPos[l].z);
						this.SetCatchAni();
					}
				}
			}
			if (this.m_normalCatch.part != 10)
			{
				break;
			}
		}
		// Fallback: the distance-plus-wait score turns waiting frames into distance at the
		// fielder's speed. Only fielders without a job or following the ball are tried; if none
		// qualify, the pitcher is used.
		if (this.m_normalCatch.part == 10)
		{
			this.m_normalCatch.cbPos.Set(this.ball.m_position[this.ball.m_checkTotalFrame].x, this.ball.m_position[this.ball.m_checkTotalFrame].y, this.ball.m_position[this.ball.m_checkTotalFrame].z);
			this.m_normalCatch.caPos.Set(this.ball.m_position[this.ball.m_checkTotalFrame].x, this.ball.m_position[this.ball.m_checkTotalFrame].y, this.ball.m_position[this.ball.m_checkTotalFrame].z);
			this.m_normalCatch.part = 0;
			float minMoveDis = 10000f;
			float moveDis;
			for (int m = 0; m < FIELDER_NUM; m++)
			{
				if (this.m_stFielder[m].job == Fielder.Job.None || this.m_stFielder[m].job == Fielder.Job.BallFollower || this.m_stFielder[m].job == Fielder.Job.BallFollowerSlow)
				{
					moveDis = Common.DistanceXZ(this.m_normalCatch.cbPos, startPos[m]) + waitFrames[m] * this.GetFielderSpeed(m);
					if (moveDis < minMoveDis)
					{
						minMoveDis = moveDis;
						float angle = Common.Angle(this.m_normalCatch.cbPos.x - startPos[m].x, this.m_normalCatch.cbPos.z - startPos[m].z);
						this.m_normalCatch.bSuc = true;
						this.m_normalCatch.part = m;
						this.m_normalCatch.dis = 0f;
						this.m_normalCatch.moveDis = moveDis;
						this.m_normalCatch.angle = angle;
						this.m_normalCatch.type = FielderCatchingType.HandCatch;
					}
				}
			}
			// Example: 9 units with wait 5 at speed 0.3 gives moveDis 10.5, i.e. 35 frames, plus
			// the ball frame and the hand-catch lead-in.
			this.m_normalCatch.cbFrame = Common.RoundToInt(this.m_normalCatch.moveDis / this.GetFielderSpeed(this.m_normalCatch.part)) + this.ball.m_frame + this.m_stFielder[this.m_normalCatch.part].fam.GetAniPreFrame(FielderCatchingType.HandCatch);
		}
		this.m_normalCatch.stopFlag = false;
		this.m_normalCatch.bSuc = true;
		if (this.m_normalCatch.part != 10)
		{
			// Assigned directly rather than through SetJob, so runningFrame, jobFrame and
			// beforeJob keep their values.
			this.m_stFielder[this.m_normalCatch.part].job = Fielder.Job.NormalCatcher;
			this.m_normalCatch = this.SetCatchAniPos(this.m_normalCatch, startPos[this.m_normalCatch.part], waitFrames[this.m_normalCatch.part]);
			// The fielder who missed keeps his facing; a new catcher is turned toward the catch
			// point.
			if (missInfo.part != this.m_normalCatch.part)
			{
				this.SetTargetAngle(this.m_normalCatch.cbPos, this.m_normalCatch.part);
			}
		}
	}

	public void UpdateTootaFielder()
	{
	}

	/// <summary>
	/// Advances the fielder logic by one step. In slow motion it steps only once per fixed interval
	/// of scaled time; otherwise it steps on every call. A step either applies a pending state or
	/// increments m_frame, then runs CheckStateProc.
	/// </summary>
	public void UpdateFielder()
	{
		if (UnityEngine.Time.timeScale < 1.0)
		{
			this.m_stepTimeLeft -= UnityEngine.Time.deltaTime;
			if (this.m_stepTimeLeft > 0f)
			{
				return;
			}
			// Carries the overshoot so that steps stay evenly spaced. Example: half time scale
			// halves deltaTime, so a step comes about every other fixed interval.
			this.m_stepTimeLeft = UnityEngine.Time.fixedDeltaTime + this.m_stepTimeLeft;
		}
		// A pending state is applied instead of counting a frame, so the new state starts at
		// m_frame 0.
		if (this.m_tempState == Fielder.State.None)
		{
			int frame = this.m_frame + 1;
			this.m_frame = frame;
			if (frame > 100000)
			{
				this.m_frame = 100000;
			}
		}
		else
		{
			this.m_state = this.m_tempState;
			this.m_tempState = Fielder.State.None;
		}
		this.CheckStateProc();
	}

	/// <summary>
	/// Moves the model by the last logical step scaled by timeScale. It works with SetFielderPos,
	/// which does not write the transform in slow motion, so the model glides toward pos over
	/// several calls.
	/// </summary>
	public void UpdateFielderPos(int part)
	{
		if (this.m_stFielder[part].fielderPrefab)
		{
			UnityEngine.Vector3 position = this.m_stFielder[part].fielderPrefab.position;
			UnityEngine.Vector3 pos = this.m_stFielder[part].pos;
			UnityEngine.Vector3 prePos = this.m_stFielder[part].prePos;
			if (position != pos)
			{
				this.m_stFielder[part].fielderPrefab.position = position + (pos - prePos) * UnityEngine.Time.timeScale;
			}
		}
	}

	/// <summary>
	/// Catching: ends the play as a foul, home run, ground-rule double or finished play once the
	/// ball's computed flight has run out. SceneChange: counts down m_tootaChangeFrame, and when it
	/// goes below 0 either advances the batter after a bunt foul or finishes the play through
	/// SetChangeToota.
	/// </summary>
	private void CheckStateProc()
	{
		if (this.m_state == Fielder.State.Catching)
		{
			if (this.ball.m_bFoulAngle)
			{
				// An early foul once the ball is past half its flight and every planned catch lies
				// after the foul check frame; empty slots carry 10000, so they never block it.
				if (this.ball.m_bFoulAngle && this.ball.m_frame > this.ball.m_checkTotalFrame / 2 && this.m_normalCatch.cbFrame > this.ball.m_foulCheckFrame && this.m_dynamicCatch.cbFrame > this.ball.m_foulCheckFrame && this.m_divingCatch.cbFrame > this.ball.m_foulCheckFrame && this.m_slidingCatch.cbFrame > this.ball.m_foulCheckFrame)
				{
					this.SetFoul();
				}
			}
			// Flight finished: a foul-angle ball still in play is a foul; a home run or
			// ground-rule double waits for the fence-over frame; any other ball ends once it has
			// bounced or hit the fence.
			if (this.m_frame >= this.ball.m_checkTotalFrame)
			{
				if (this.ball.m_bFoulAngle && this.ball.m_bBallCreate)
				{
					this.SetFoul();
					DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(null, UnityEngine.Vector3.zero, -1f);
					return;
				}
				// Home run: 30-frame scene change, camera released, judgment shown, hit distance
				// recorded and the skill gauge raised by 50.
				if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun && this.ball.m_frame >= this.ball.m_fenceOverFrame)
				{
					this.SetSceneChange(Fielder.SceneChangeType.HomeRun, 30);
					DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(null, UnityEngine.Vector3.zero, -1f);
					PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_HOMERUN);
					float distance = Common.DistanceXZ(UnityEngine.Vector3.zero, DefenceManager.GetInstance().m_hittingBall.transform.Find("Ball").transform.position);
					GameManager.GetInstance().SetDistance(distance);
					TootaManager.GetInstance().m_tootaUIMgr.m_skillGauegeUI.AddGauge(50);
					return;
				}
				// The ground-rule double also counts a game, unlike the home run branch.
				if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.GroundRuleDouble && this.ball.m_frame >= this.ball.m_fenceOverFrame)
				{
					this.SetSceneChange(Fielder.SceneChangeType.GroundRuleDouble, 30);
					float distance = Common.DistanceXZ(UnityEngine.Vector3.zero, DefenceManager.GetInstance().m_hittingBall.transform.Find("Ball").transform.position);
					GameManager.GetInstance().SetDistance(distance);
					GameManager.GetInstance().AddGameCount();
					TootaManager.GetInstance().m_tootaUIMgr.m_skillGauegeUI.AddGauge(50);
					return;
				}
				// Any other fielded ball ends in a 70-frame training-mode scene change, with 20
				// gauge points and a counted game.
				if (this.ball.m_frame > this.ball.m_boundFrame || this.ball.m_frame > this.ball.m_fenceHitFrame)
				{
					float distance = Common.DistanceXZ(UnityEngine.Vector3.zero, DefenceManager.GetInstance().m_hittingBall.transform.Find("Ball").transform.position);
					GameManager.GetInstance().SetDistance(distance);
					GameManager.GetInstance().AddGameCount();
					TootaManager.GetInstance().m_tootaUIMgr.m_skillGauegeUI.AddGauge(20);
					this.SetSceneChange(Fielder.SceneChangeType.TrainMode, 70);
					return;
				}
			}
			else if (!this.ball.m_bFoulAngle && (this.ball.m_ballCheckResult == Ball.FENCERELSULT.None || this.ball.m_ballCheckResult == Ball.FENCERELSULT.FenceHit))
			{
				// Fair balls with no fence result end the same way as soon as they bounce or hit
				// the fence, without waiting for the full flight.
				if (this.ball.m_frame > this.ball.m_boundFrame || this.ball.m_frame > this.ball.m_fenceHitFrame)
				{
					float distance = Common.DistanceXZ(UnityEngine.Vector3.zero, DefenceManager.GetInstance().m_hittingBall.transform.Find("Ball").transform.position);
					GameManager.GetInstance().SetDistance(distance);
					GameManager.GetInstance().AddGameCount();
					TootaManager.GetInstance().m_tootaUIMgr.m_skillGauegeUI.AddGauge(20);
					this.SetSceneChange(Fielder.SceneChangeType.TrainMode, 70);
					return;
				}
			}
		}
		else if (this.m_state == Fielder.State.SceneChange && --this.m_tootaChangeFrame < 0)
		{
			// The pre-decrement only happens in SceneChange state, because the && is evaluated
			// left to right.
			bool endScene = true;
			if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun)
			{
				// Score here is fixed at 0, so the add-score branch does not run and endScene stays
				// true.
				int score = 0;
				if (score > 0)
				{
					DefenceManager.GetInstance().AddScore(score);
					this.m_tootaChangeFrame = 50;
					endScene = false;
				}
				this.m_tootaChangeFrame = 50;
				GameManager.GetInstance().AddHomeRun();
			}
			else if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.GroundRuleDouble)
			{
				int score = 0;
				if (score > 0)
				{
					DefenceManager.GetInstance().AddScore(score);
					this.m_tootaChangeFrame = 50;
					endScene = false;
				}
				this.m_tootaChangeFrame = 50;
				GameManager.GetInstance().AddHomeRun();
			}
			else if (DefenceManager.GetInstance().m_status == DefenceManager.Status.HitByPitched || DefenceManager.GetInstance().m_status == DefenceManager.Status.FourBalls)
			{
				endScene = true;
				this.m_tootaChangeFrame = 50;
			}
			else if (this.m_sceneChangeType == Fielder.SceneChangeType.TrainMode)
			{
				endScene = true;
				this.m_tootaChangeFrame = 50;
			}
			// With endScene true, a bunt foul with three strikes gives a 30-frame pause, the next
			// batter and an attack rotation at max outs, without calling SetChangeToota. Every
			// other case finishes the play there.
			if (endScene)
			{
				if (this.m_bBunt && this.m_bFoul && GameManager.GetInstance().m_strikeCount >= 3)
				{
					this.m_tootaChangeFrame = 30;
					DefenceManager.GetInstance().AddBatterIdx();
					if (GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX)
					{
						DefenceManager.GetInstance().AttackRotation();
					}
				}
				else
				{
					this.SetChangeToota();
				}
			}
		}
	}

	/// <summary>
	/// Finishes a play. It clears per-play flags and the ball result, then either hands control to
	/// the hitter or pitcher view (by whether the player's side is attacking) or, for GameResult,
	/// resets the toota managers and UI and shows the result screen. Finally it saves runner state
	/// and may end the game by count or time limit.
	/// </summary>
	private void SetChangeToota()
	{
		this.m_catchMiss = false;
		this.m_stun = false;
		this.m_kAttackRotation = false;
		this.m_baseCoverMissCount = 0;
		int idx = 0;
		this.ball.m_ballCheckResult = Ball.FENCERELSULT.None;
		if (this.m_sceneChangeType != Fielder.SceneChangeType.GameResult)
		{
			if (this.m_sceneChangeType == Fielder.SceneChangeType.AttackRotation)
			{
				GameManager.GetInstance().AddRotation();
			}
			if (this.m_sceneChangeType != Fielder.SceneChangeType.GameResult)
			{
				this.ball.SetParent(DefenceManager.GetInstance().transform);
			}
			// With no home/away assignment the hitter view is always used.
			if (GameManager.GetInstance().m_myHomeAway != GEnum.HOMEAWAY.NONE)
			{
				if (GameManager.GetInstance().GetHomeAwayAttack() == GameManager.GetInstance().m_myHomeAway)
				{
					PlayManager.GetInstance().SetState(PlayManager.State.HitterView);
				}
				else
				{
					PlayManager.GetInstance().SetState(PlayManager.State.PitcherView);
				}
			}
			else
			{
				PlayManager.GetInstance().SetState(PlayManager.State.HitterView);
			}
			DefenceManager.GetInstance().m_status = DefenceManager.Status.None;
		}
		else
		{
			TootaManager.GetInstance().m_bHitTypePower = false;
			TootaManager.GetInstance().m_bPitTypePower = false;
			BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "BackButton", false, false, true);
			TootaManager.GetInstance().m_tootaUIMgr.ShowJoystick();
			TootaManager.GetInstance().m_tootaBallControl.InitBall(true);
			TootaManager.GetInstance().m_tootaUIMgr.m_skillGaugeObj.SetActive(false);
			DefenceManager.GetInstance().Init();
			PlayManager.GetInstance().SetState(PlayManager.State.GameResult);
		}
		// After an attack rotation, unused assets are unloaded and a full garbage collection runs.
		if (this.m_sceneChangeType == Fielder.SceneChangeType.AttackRotation)
		{
			UnityEngine.Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		DefenceManager.GetInstance().m_defenceUI.ViewTrainJumUI(false, 0f);
		this.m_bBunt = false;
		this.m_state = Fielder.State.None;
		this.m_sceneChangeType = Fielder.SceneChangeType.None;
		GameManager.GetInstance().SaveRunnerState();
		// Normal and Challenge modes end on the game count; Redo mode ends on the time limit.
		if (GameManager.GetInstance().m_gameCount >= GameManager.GAME_MAX && (PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Normal || PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Challenge))
		{
			GameManager.GetInstance().MakeGameOver();
		}
		else if (GameManager.GetInstance().m_time >= GameManager.TIME_MAX && PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Redo)
		{
			GameManager.GetInstance().MakeGameOver();
		}
	}

	/// <summary>
	/// Clears both the current and the queued job of every fielder.
	/// </summary>
	public void SetAllNoneJob()
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			this.m_stFielder[i].secondJob = Fielder.Job.None;
			this.SetJob(i, Fielder.Job.None);
		}
	}

	/// <summary>
	/// Defers the state change to the next UpdateFielder step but restarts the frame count now.
	/// </summary>
	public void SetState(Fielder.State st)
	{
		this.m_tempState = st;
		this.m_frame = 0;
	}

	/// <summary>
	/// Starts a scene change of the given type and length. An attack rotation either becomes
	/// GameResult with 250 frames when the game ends at this rotation, or shows the change
	/// judgment. Once GameResult is set, later calls cannot change the type or the timer.
	/// </summary>
	public void SetSceneChange(Fielder.SceneChangeType type, int changeFrame)
	{
		this.SetState(Fielder.State.SceneChange);
		if (type == Fielder.SceneChangeType.AttackRotation)
		{
			GameManager.GetInstance().AddRotation();
			if (GameManager.GetInstance().IsEndGameAtRotation())
			{
				GameManager.GetInstance().m_rotationCount--;
				type = Fielder.SceneChangeType.GameResult;
				changeFrame = 250;
			}
			else
			{
				GameManager.GetInstance().m_rotationCount--;
				PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_CHANGE);
			}
		}
		if (this.m_sceneChangeType != Fielder.SceneChangeType.GameResult)
		{
			this.m_sceneChangeType = type;
			this.m_tootaChangeFrame = changeFrame;
		}
	}

	/// <summary>
	/// Decides whether the holder throws straight away. A roll of about 91 (ability 100) must pass
	/// with fewer than max outs; the throw is then planned through BaseTagCheck. If the holder ends
	/// up tagging, or must wait before a throw, his previous job, angle and Catching state are
	/// restored and he only brakes.
	/// </summary>
	private void CheckDirectThrow(int part)
	{
		int ability = 100;
		// Example: sin(80 × 0.695 = 55.6°) ≈ 0.825, so ratio = 41 + 50 = 91.
		int ratio = (int)(Common.Sin((ability - 20) * 0.695f) * 50f + 50f);
		if (this.m_ballWho == part && DefenceManager.GetRandomRatio(ratio) && GameManager.GetInstance().m_outCount < GameManager.OUT_MAX)
		{
			Fielder.Job job = this.m_stFielder[part].job;
			float angle = this.m_stFielder[part].angle;
			this.SetSecondJob();
			this.SetState(Fielder.State.Throwing);
			this.ReSetJob();
			this.BaseTagCheck(this.CheckCatchInfo());
			if (this.m_throwBase == 4 || !this.m_bPress || this.m_stFielder[part].job == Fielder.Job.RunnerTager || this.m_stFielder[part].job == Fielder.Job.BaseTager || (this.m_stFielder[part].job == Fielder.Job.Thrower && this.m_stFielder[part].tInfo.throwWaitFrame > 0))
			{
				if (this.m_stFielder[part].job == Fielder.Job.RunnerTager || this.m_stFielder[part].job == Fielder.Job.BaseTager || (this.m_stFielder[part].job == Fielder.Job.Thrower && this.m_stFielder[part].tInfo.throwWaitFrame > 0))
				{
					this.SetAngle(angle, part);
					this.m_state = Fielder.State.Catching;
					this.m_tempState = Fielder.State.None;
					this.SetJob(part, job);
				}
				this.m_stFielder[part].breakingFlag = true;
			}
		}
		else
		{
			this.m_stFielder[part].breakingFlag = true;
		}
	}

	/// <summary>
	/// Tests a point move + cir units ahead on the given heading with BallPark.Fence_check from the
	/// fielder's position; a negative result returns true.
	/// </summary>
	private bool AniMoveCheck2(int part, float a, float move, float cir)
	{
		UnityEngine.Vector3 pos = this.m_stFielder[part].pos;
		pos.x += Common.Cos(a) * (move + cir);
		pos.z += Common.Sin(a) * (move + cir);
		return BallPark.Fence_check(this.m_stFielder[part].pos, pos) < 0;
	}

	/// <summary>
	/// Runs one frame of one fielder: counts down the wait, finishes braking or a stun, dispatches
	/// the job handler, then bumps jobFrame and pushes pos to the model. While waiting, a
	/// root-motion animation drags pos along with the transform.
	/// </summary>
	public void FielderProc(int part)
	{
		ref Fielder.stFielder fielder = ref this.m_stFielder[part];
		int waitFrame = fielder.waitFrame - 1;
		fielder.waitFrame = waitFrame;
		// The job runs only once the counter goes negative.
		if (waitFrame >= 0)
		{
			if (this.m_stFielder[part].fam.IsAutoMoveCurrnetAni())
			{
				this.m_stFielder[part].prePos = this.m_stFielder[part].fielderPrefab.position;
				this.m_stFielder[part].pos = this.m_stFielder[part].prePos;
			}
			return;
		}
		// Braking: keeps sliding forward while the probe ahead is clear, otherwise stops on the
		// spot; no job logic runs in this frame.
		if (this.m_stFielder[part].breakingFlag)
		{
			if (this.AniMoveCheck2(part, this.m_stFielder[part].angle, 0.1f, 0.2f))
			{
				RunStep runStep = this.BreakingProc(part);
				if (runStep == RunStep.StandPlay || runStep == RunStep.Standing)
				{
					this.m_stFielder[part].breakingFlag = false;
				}
				this.SetFielderPos(part);
			}
			else
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
				this.m_stFielder[part].breakingFlag = false;
			}
			return;
		}
		// Reset to 0 so the next decrement gives -1 again and the job keeps running every frame.
		this.m_stFielder[part].waitFrame = 0;
		// A stun ends when its wait expires. The holder of the ball then plans his throw at once
		// with the stored real catch.
		if (this.m_stFielder[part].fam.m_anim.GetBool("bStun"))
		{
			this.m_stFielder[part].fam.SetParameter("bStun", false);
			this.m_stFielder[part].fam.InitAnimation();
			Common.Delete(this.m_stunEffect);
			if (this.m_ballWho == part)
			{
				this.SetSecondJob();
				this.SetState(Fielder.State.Throwing);
				this.ReSetJob();
				this.BaseTagCheck(this.m_realCatchInfo);
			}
			DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(this.ball.m_ballObj, UnityEngine.Vector3.zero, -1f);
		}
		switch (this.m_stFielder[part].job)
		{
		case Fielder.Job.NormalCatcher:
			this.CatcherCatchProc(this.m_normalCatch);
			break;
		case Fielder.Job.DynamicCatcher:
			this.CatcherCatchProc(this.m_dynamicCatch);
			break;
		case Fielder.Job.SlidingCatcher:
			this.CatcherCatchProc(this.m_slidingCatch);
			break;
		case Fielder.Job.DivingCatcher:
			this.CatcherCatchProc(this.m_divingCatch);
			break;
		case Fielder.Job.BackUpCatcher:
			this.CatcherCatchProc(this.m_backUpCatch);
			break;
		case Fielder.Job.Cover_1B:
			this.BaseCoverProc(part, 3);
			break;
		case Fielder.Job.Cover_2B:
			this.BaseCoverProc(part, 2);
			break;
		case Fielder.Job.Cover_3B:
			this.BaseCoverProc(part, 1);
			break;
		case Fielder.Job.Cover_Home:
			this.BaseCoverProc(part, 0);
			break;
		case Fielder.Job.Relayer:
			this.RelayerProc(part);
			break;
		case Fielder.Job.Thrower:
			this.ThrowerProc(part);
			break;
		case Fielder.Job.BaseTager:
			this.BaseTagProc(part);
			break;
		case Fielder.Job.RunnerTager:
			this.RunnerTagProc(part);
			break;
		case Fielder.Job.BallFollower:
			this.BallFollowerProc(part);
			break;
		case Fielder.Job.BallFollowerSlow:
			this.BallFollowerSlowProc(part);
			break;
		case Fielder.Job.BackUp_1B:
		case Fielder.Job.BackUp_2B:
		case Fielder.Job.BackUp_3B:
		case Fielder.Job.BackUp_Home:
		{
			// BackUp_1B..BackUp_Home (13–16) read back-up spots 3..0. The fielder faces the spot
			// only during his first two frames and faces the ball once there.
			RunStep runStep = this.RunningProc(part, this.m_baseBackUpPosition[16 - (int)this.m_stFielder[part].job], true);
			if (runStep == RunStep.StandPlay || runStep == RunStep.Standing)
			{
				this.SetAngleBall(part);
			}
			else if (this.m_stFielder[part].jobFrame < 2)
			{
				this.SetTargetAngle(this.m_baseBackUpPosition[16 - (int)this.m_stFielder[part].job], part);
			}
			break;
		}
		case Fielder.Job.DockOut:
			// After 25 frames the fielder heads for his team's dugout: pitcher, catcher and holder
			// walk, the others jog. On arrival he faces the mound.
			if (this.m_stFielder[part].jobFrame > 25)
			{
				this.SetTargetAngle(BallPark.m_dockOutPos[(int)GameManager.GetInstance().GetHomeAwayDefence()], part);
				if (part == 0 || part == 1 || part == this.m_ballWho)
				{
					if (this.WalkingProc(part, BallPark.m_dockOutPos[(int)GameManager.GetInstance().GetHomeAwayDefence()]) == RunStep.StandPlay)
					{
						this.SetTargetAngle(BallPark.m_moundPosition, part);
					}
				}
				else if (this.SlowRunningProc(part, BallPark.m_dockOutPos[(int)GameManager.GetInstance().GetHomeAwayDefence()]) == RunStep.StandPlay)
				{
					this.SetTargetAngle(BallPark.m_moundPosition, part);
				}
			}
			break;
		case Fielder.Job.Shunner:
			// Only the pitcher drops this job; others keep it without acting.
			if (part == 0)
			{
				this.SetJob(part, Fielder.Job.None);
			}
			break;
		case Fielder.Job.CatcherThrower:
			this.CatcherThrowerProc(part);
			break;
		case Fielder.Job.CatcherBallTaker:
			this.CatcherBallTakerProc(part);
			break;
		case Fielder.Job.None:
			this.NoneJobProc(part);
			break;
		}
		this.m_stFielder[part].jobFrame++;
		this.SetFielderPos(part);
	}

	/// <summary>
	/// Rebuilds support jobs after a replan. If someone holds the ball, every job except the
	/// catcher jobs, Relayer, Cover_2B and Cover_Home is released. For an outfield catch the relay
	/// spot is recomputed or a relayer assigned, and then covers are ensured for first, third,
	/// second and home, in that order.
	/// </summary>
	private void ReSetJob2()
	{
		if (this.m_ballWho != 10)
		{
			for (int i = 0; i < FIELDER_NUM; i++)
			{
				if (this.m_stFielder[i].job != Fielder.Job.NormalCatcher && this.m_stFielder[i].job != Fielder.Job.DynamicCatcher && this.m_stFielder[i].job != Fielder.Job.SlidingCatcher && this.m_stFielder[i].job != Fielder.Job.DivingCatcher && this.m_stFielder[i].job != Fielder.Job.None && this.m_stFielder[i].job != Fielder.Job.Relayer && this.m_stFielder[i].job != Fielder.Job.Cover_2B && this.m_stFielder[i].job != Fielder.Job.Cover_Home)
				{
					this.SetJob(i, Fielder.Job.None);
				}
			}
		}
		Fielder.stCatchAniInfo catchInfo = this.CheckCatchInfo();
		if (catchInfo.part >= 6)
		{
			if (this.m_relayerWho != 10)
			{
				UnityEngine.Vector3 basePos = this.FielderBasePos(this.m_throwBase);
				if (this.m_throwBase == 0)
				{
					// Example: home at the origin and a catch at z 100 put the relay spot at z 54;
					// for other bases the factor is 0.454.
					this.m_relayerPos = basePos + (catchInfo.cbPos - this.FielderBasePos(this.m_throwBase)) * 0.54f;
				}
				else if (this.m_throwBase != 4)
				{
					this.m_relayerPos = basePos + (catchInfo.cbPos - this.FielderBasePos(this.m_throwBase)) * 0.454f;
				}
				else
				{
					this.m_relayerPos = BallPark.m_moundPosition + (catchInfo.cbPos - BallPark.m_moundPosition) * 0.454f;
				}
			}
			else
			{
				this.SetRelayerJob();
			}
		}
		// SetBaseCoverJob2 takes the nearest fielder who is not the normal catcher whatever his
		// current job, so the order of these calls decides who ends up where.
		this.SetBaseCoverJob2(3);
		this.SetBaseCoverJob2(1);
		this.SetBaseCoverJob2(2);
		this.SetBaseCoverJob2(0);
	}

	/// <summary>
	/// Variant used when the ball is caught. It releases the same jobs as ReSetJob2; an infield
	/// catch with a relayer in place drops the relayer (SetRelayerJob then finds no outfield
	/// catch), while otherwise only the relay spot is recomputed. Covers are ensured for first and
	/// third only.
	/// </summary>
	public void ReSetJob()
	{
		if (this.m_ballWho != 10)
		{
			for (int i = 0; i < FIELDER_NUM; i++)
			{
				if (this.m_stFielder[i].job != Fielder.Job.NormalCatcher && this.m_stFielder[i].job != Fielder.Job.DynamicCatcher && this.m_stFielder[i].job != Fielder.Job.SlidingCatcher && this.m_stFielder[i].job != Fielder.Job.DivingCatcher && this.m_stFielder[i].job != Fielder.Job.None && this.m_stFielder[i].job != Fielder.Job.Relayer && this.m_stFielder[i].job != Fielder.Job.Cover_2B && this.m_stFielder[i].job != Fielder.Job.Cover_Home)
				{
					this.SetJob(i, Fielder.Job.None);
				}
			}
		}
		Fielder.stCatchAniInfo catchInfo = this.CheckCatchInfo();
		if (catchInfo.part < 6 && this.m_relayerWho != 10)
		{
			this.SetJob(this.m_relayerWho, Fielder.Job.None);
			this.SetRelayerJob();
		}
		else
		{
			UnityEngine.Vector3 basePos = this.FielderBasePos(this.m_throwBase);
			if (this.m_throwBase == 0)
			{
				this.m_relayerPos = basePos + (catchInfo.cbPos - this.FielderBasePos(this.m_throwBase)) * 0.54f;
			}
			else if (this.m_throwBase != 4)
			{
				this.m_relayerPos = basePos + (catchInfo.cbPos - this.FielderBasePos(this.m_throwBase)) * 0.454f;
			}
			else
			{
				this.m_relayerPos = BallPark.m_moundPosition + (catchInfo.cbPos - BallPark.m_moundPosition) * 0.454f;
			}
		}
		this.SetBaseCoverJob2(3);
		this.SetBaseCoverJob2(1);
	}

	/// <summary>
	/// Releases support jobs (here including Relayer), then assigns a relayer and the default base
	/// covers.
	/// </summary>
	private void SetJob()
	{
		if (this.m_ballWho != 10)
		{
			for (int i = 0; i < FIELDER_NUM; i++)
			{
				if (this.m_stFielder[i].job != Fielder.Job.NormalCatcher && this.m_stFielder[i].job != Fielder.Job.DynamicCatcher && this.m_stFielder[i].job != Fielder.Job.SlidingCatcher && this.m_stFielder[i].job != Fielder.Job.DivingCatcher && this.m_stFielder[i].job != Fielder.Job.None && this.m_stFielder[i].job != Fielder.Job.Cover_2B && this.m_stFielder[i].job != Fielder.Job.Cover_Home)
				{
					this.SetJob(i, Fielder.Job.None);
				}
			}
		}
		this.SetRelayerJob();
		this.SetBaseCoverJob();
	}

	/// <summary>
	/// Every job change goes through here so that runningFrame and jobFrame restart at 0 and the
	/// replaced non-None job is kept in beforeJob.
	/// </summary>
	public void SetJob(int part, Fielder.Job job)
	{
		if (this.m_stFielder[part].job != Fielder.Job.None)
		{
			this.m_stFielder[part].beforeJob = this.m_stFielder[part].job;
		}
		this.m_stFielder[part].job = job;
		this.m_stFielder[part].runningFrame = 0;
		this.m_stFielder[part].jobFrame = 0;
	}

	private void SetJob(GEnum.DEFENCEPOSION part, Fielder.Job job)
	{
		this.SetJob((int)part, job);
	}

	/// <summary>
	/// Puts the back-up spot dis units past the base, on the line from the catch point through the
	/// base.
	/// </summary>
	private void SetBaseBackUpPos(UnityEngine.Vector3 catchPos, int throwB, int dis)
	{
		float angle = Common.Angle(this.FielderBasePos(throwB).x - catchPos.x, this.FielderBasePos(this.m_throwBase).z - catchPos.z);
		this.m_baseBackUpPosition[throwB].x = this.FielderBasePos(throwB).x + dis * Common.Cos(angle);
		this.m_baseBackUpPosition[throwB].z = this.FielderBasePos(throwB).z + dis * Common.Sin(angle);
	}

	/// <summary>
	/// Sends idle pitcher, shortstop, second baseman or catcher to back up the throw's target base.
	/// The choice depends on the throw's direction (catch point toward the base) and on whether
	/// that base already has a back-up, which GetPartJob reports as 10 when nobody does. Distances
	/// are 12 units behind the base (15 for the pitcher at second, 25 for the catcher).
	/// </summary>
	public void SetBaseCoverBackUpJob(UnityEngine.Vector3 catchPos, int throwB)
	{
		float angle = 0f;
		// Direction from the catch point to the target base; it stays 0 when there is no target
		// base.
		if (throwB != 4)
		{
			angle = Common.Angle(this.FielderBasePos(this.m_throwBase).x - catchPos.x, this.FielderBasePos(this.m_throwBase).z - catchPos.z);
		}
		if (this.m_stFielder[0].job == Fielder.Job.None)
		{
			if (throwB == 3)
			{
				// Example: a throw heading between -150° and -110° to first base brings the
				// pitcher to a spot 12 units beyond first.
				if (angle < -110f && angle > -150f)
				{
					this.SetJob(GEnum.DEFENCEPOSION.P, Fielder.Job.BackUp_1B);
					this.SetBaseBackUpPos(catchPos, throwB, 12);
				}
			}
			else if (throwB == 2)
			{
				if (angle < -30f && angle > -150f)
				{
					this.SetJob(GEnum.DEFENCEPOSION.P, Fielder.Job.BackUp_2B);
					this.SetBaseBackUpPos(catchPos, throwB, 15);
				}
			}
			else if (throwB == 1 && angle < -30f && angle > -110f)
			{
				this.SetJob(GEnum.DEFENCEPOSION.P, Fielder.Job.BackUp_3B);
				this.SetBaseBackUpPos(catchPos, throwB, 12);
			}
		}
		if (this.m_stFielder[5].job == Fielder.Job.None)
		{
			if (throwB == 2 && this.GetPartJob(Fielder.Job.BackUp_2B) == 10)
			{
				if (angle > 90f || angle < -90f)
				{
					this.SetJob(GEnum.DEFENCEPOSION.SS, Fielder.Job.BackUp_2B);
					this.SetBaseBackUpPos(catchPos, throwB, 12);
				}
			}
			else if (throwB == 1 && this.GetPartJob(Fielder.Job.BackUp_3B) == 10 && angle > 90f)
			{
				this.SetJob(GEnum.DEFENCEPOSION.SS, Fielder.Job.BackUp_3B);
				this.SetBaseBackUpPos(catchPos, throwB, 12);
			}
		}
		if (this.m_stFielder[4].job == Fielder.Job.None)
		{
			if (throwB == 2)
			{
				if (angle < 90f && angle > -90f && this.GetPartJob(Fielder.Job.BackUp_2B) == 10)
				{
					this.SetJob(GEnum.DEFENCEPOSION.B2, Fielder.Job.BackUp_2B);
					this.SetBaseBackUpPos(catchPos, throwB, 12);
				}
			}
			else if (throwB == 3 && angle < 135f && angle > 45f && this.GetPartJob(Fielder.Job.BackUp_1B) == 10)
			{
				this.SetJob(GEnum.DEFENCEPOSION.B2, Fielder.Job.BackUp_1B);
				this.SetBaseBackUpPos(catchPos, throwB, 12);
			}
		}
		if (this.m_stFielder[1].job == Fielder.Job.None)
		{
			if (throwB == 3)
			{
				if (angle < -90f && angle > -135f && this.GetPartJob(Fielder.Job.BackUp_1B) == 10)
				{
					this.SetJob(GEnum.DEFENCEPOSION.C, Fielder.Job.BackUp_1B);
					this.SetBaseBackUpPos(catchPos, throwB, 25);
				}
			}
			else if (throwB == 1 && angle < -45f && angle > -90f && this.GetPartJob(Fielder.Job.BackUp_3B) == 10)
			{
				this.SetJob(GEnum.DEFENCEPOSION.C, Fielder.Job.BackUp_3B);
				this.SetBaseBackUpPos(catchPos, throwB, 25);
			}
		}
	}

	private void SecondJobSetting(int part)
	{
		bool[] array = new bool[4];
		if (this.m_stFielder[part].secondJob == Fielder.Job.Cover_1B)
		{
			if (array[3])
			{
				this.SetJob(part, this.m_stFielder[part].secondJob);
				this.m_stFielder[part].secondJob = Fielder.Job.None;
			}
		}
		else if (this.m_stFielder[part].secondJob == Fielder.Job.Cover_2B)
		{
			if (array[2])
			{
				this.SetJob(part, this.m_stFielder[part].secondJob);
				this.m_stFielder[part].secondJob = Fielder.Job.None;
			}
		}
		else if (this.m_stFielder[part].secondJob == Fielder.Job.Cover_3B)
		{
			if (array[1])
			{
				this.SetJob(part, this.m_stFielder[part].secondJob);
				this.m_stFielder[part].secondJob = Fielder.Job.None;
			}
		}
		else if (this.m_stFielder[part].secondJob == Fielder.Job.Cover_Home && array[0])
		{
			this.SetJob(part, this.m_stFielder[part].secondJob);
			this.m_stFielder[part].secondJob = Fielder.Job.None;
		}
	}

	/// <summary>
	/// Queues cover duty for after the catch. If nobody covers first, the first baseman gets it, or
	/// the pitcher when the first baseman holds the ball. If nobody covers second, the middle
	/// infielder not holding the ball gets it, or by the catch point's side: x below 0 the second
	/// baseman, otherwise the shortstop.
	/// </summary>
	private void SetSecondJob()
	{
		int firstCover = this.GetBaseCover(3);
		int secondCover = this.GetBaseCover(2);
		int thirdCover = this.GetBaseCover(1);
		int homeCover = this.GetBaseCover(0);
		Fielder.stCatchAniInfo catchInfo = this.CheckCatchInfo();
		if (firstCover == 10)
		{
			if (this.m_ballWho == 2)
			{
                this.m_stFielder[0].secondJob = Fielder.Job.Cover_1B;
			}
			else
			{
                this.m_stFielder[2].secondJob = Fielder.Job.Cover_1B;
			}
		}
		if (secondCover == 10)
		{
			if (this.m_ballWho == 4)
			{
                this.m_stFielder[5].secondJob = Fielder.Job.Cover_2B;
			}
			else if (this.m_ballWho == 5)
			{
                this.m_stFielder[4].secondJob = Fielder.Job.Cover_2B;
			}
			else if (catchInfo.cbPos.x < 0f)
			{
                this.m_stFielder[4].secondJob = Fielder.Job.Cover_2B;
			}
			else
			{
                this.m_stFielder[5].secondJob = Fielder.Job.Cover_2B;
			}
		}
	}

	/// <summary>
	/// For an outfield catch, names the relayer (shortstop when the catch point has x below 0,
	/// otherwise the second baseman, unless he is in a special catch slot) and sets the relay spot.
	/// m_relayerWho stays 10 if the chosen man is busy, and for an infield catch nothing else
	/// changes.
	/// </summary>
	private void SetRelayerJob()
	{
		Fielder.stCatchAniInfo catchInfo = this.CheckCatchInfo();
		this.m_relayerWho = 10;
		if (catchInfo.part == 7 || catchInfo.part == 6 || catchInfo.part == 8)
		{
			if (catchInfo.cbPos.x < 0f)
			{
				if (this.m_dynamicCatch.part != 5 && this.m_divingCatch.part != 5 && this.m_slidingCatch.part != 5)
				{
					this.SetJob(GEnum.DEFENCEPOSION.SS, Fielder.Job.Relayer);
					this.m_relayerWho = 5;
				}
			}
			else if (this.m_dynamicCatch.part != 4 && this.m_divingCatch.part != 4 && this.m_slidingCatch.part != 4)
			{
				this.SetJob(GEnum.DEFENCEPOSION.B2, Fielder.Job.Relayer);
				this.m_relayerWho = 4;
			}
			UnityEngine.Vector3 basePos = this.FielderBasePos(this.m_throwBase);
			if (this.m_throwBase == 0)
			{
				this.m_relayerPos = basePos + (catchInfo.cbPos - this.FielderBasePos(this.m_throwBase)) * 0.54f;
			}
			else if (this.m_throwBase != 4)
			{
				this.m_relayerPos = basePos + (catchInfo.cbPos - this.FielderBasePos(this.m_throwBase)) * 0.454f;
			}
			else
			{
				this.m_relayerPos = BallPark.m_moundPosition + (catchInfo.cbPos - BallPark.m_moundPosition) * 0.454f;
			}
		}
	}

	/// <summary>
	/// Ensures base b has a cover: if nobody has its Cover job, the nearest fielder other than the
	/// normal catcher gets it. Base 4 is ignored.
	/// </summary>
	public void SetBaseCoverJob2(int b)
	{
		
		int cover = this.GetBaseCover(b);
		if (b != 4 && cover == 10)
		{
			float nearestDis = 10000f;
			for (int i = 0; i < FIELDER_NUM; i++)
			{
				if (this.m_stFielder[i].job != Fielder.Job.NormalCatcher)
				{
					float distance = Common.DistanceXZ(this.FielderBasePos(b), this.m_stFielder[i].pos);
					if (distance < nearestDis)
					{
						nearestDis = distance;
						cover = i;
					}
				}
			}
			if (b == 3)
			{
				this.SetJob(cover, Fielder.Job.Cover_1B);
			}
			else if (b == 2)
			{
				this.SetJob(cover, Fielder.Job.Cover_2B);
			}
			else if (b == 1)
			{
				this.SetJob(cover, Fielder.Job.Cover_3B);
			}
			else if (b == 0)
			{
				this.SetJob(cover, Fielder.Job.Cover_Home);
			}
		}
	}

	/// <summary>
	/// Default cover assignment after the catch plan: first base goes to the first baseman or else
	/// the pitcher, second to the middle infielder chosen by the catch point's side, and third to
	/// the third baseman; a fielder in any catch slot is skipped.
	/// </summary>
	private void SetBaseCoverJob()
	{
		Fielder.stCatchAniInfo catchInfo = this.CheckCatchInfo();
		int baseCover = this.GetBaseCover(3);
		if (baseCover == 10)
		{
			if (this.m_normalCatch.part != 2 && this.m_dynamicCatch.part != 2 && this.m_divingCatch.part != 2 && this.m_slidingCatch.part != 2)
			{
				this.SetJob(GEnum.DEFENCEPOSION.B1, Fielder.Job.Cover_1B);
			}
			else if (this.m_normalCatch.part != 0 && this.m_dynamicCatch.part != 0 && this.m_divingCatch.part != 0 && this.m_slidingCatch.part != 0)
			{
				this.SetJob(GEnum.DEFENCEPOSION.P, Fielder.Job.Cover_1B);
			}
		}
		baseCover = this.GetBaseCover(2);
		if (baseCover == 10)
		{
			if (catchInfo.cbPos.x < 0f)
			{
				if (this.m_normalCatch.part != 4 && this.m_dynamicCatch.part != 4 && this.m_divingCatch.part != 4 && this.m_slidingCatch.part != 4)
				{
					this.SetJob(GEnum.DEFENCEPOSION.B2, Fielder.Job.Cover_2B);
				}
				else if (this.m_normalCatch.part != 5 && this.m_dynamicCatch.part != 5 && this.m_divingCatch.part != 5 && this.m_slidingCatch.part != 5)
				{
					this.SetJob(GEnum.DEFENCEPOSION.SS, Fielder.Job.Cover_2B);
				}
			}
			else if (this.m_normalCatch.part != 5 && this.m_dynamicCatch.part != 5 && this.m_divingCatch.part != 5 && this.m_slidingCatch.part != 5)
			{
				this.SetJob(GEnum.DEFENCEPOSION.SS, Fielder.Job.Cover_2B);
			}
			else if (this.m_normalCatch.part != 4 && this.m_dynamicCatch.part != 4 && this.m_divingCatch.part != 4 && this.m_slidingCatch.part != 4)
			{
				this.SetJob(GEnum.DEFENCEPOSION.B2, Fielder.Job.Cover_2B);
			}
		}
		baseCover = this.GetBaseCover(1);
		if (baseCover == 10)
		{
			if (this.m_normalCatch.part != 3 && this.m_dynamicCatch.part != 3 && this.m_divingCatch.part != 3 && this.m_slidingCatch.part != 3)
			{
				this.SetJob(GEnum.DEFENCEPOSION.B3, Fielder.Job.Cover_3B);
			}
		}
		bool coverHome = true;
		if (DefenceManager.GetInstance().m_status == DefenceManager.Status.Hitting && this.ball.m_startAngleX > 180f)
		{
			coverHome = false;
		}
		if (coverHome)
		{
			baseCover = this.GetBaseCover(0);
		}
	}

	/// <summary>
	/// Decides what the ball holder does. For each base it estimates whether he should tag himself,
	/// throw through the relayer or throw straight to the cover, and fills m_baseArriveFrame. It
	/// then picks the throw base and starts a tag job, a relay throw, a direct throw with optional
	/// lead, or ends the play when there is no base to throw to.
	/// </summary>
	private void BaseTagCheck(Fielder.stCatchAniInfo info)
	{
		this.SetCheckBaseFrame();
		int baseCover;
		float throwDis = 0;
		float coverDis = 0f;
		bool[] selfTag = new bool[4];
		UnityEngine.Vector3[] tagPositions = new UnityEngine.Vector3[4];
		UnityEngine.Vector3[] relayPositions = new UnityEngine.Vector3[4];
		short[] tagFrames = new short[4];
		short[] throwWaitFrames = new short[4];
		short[] relayFrames = new short[4];
		bool[] baseTags = new bool[4];
		bool[] skipRelay = new bool[4];
		int ability = 100;
		// A chosen base gets a cover before any estimate is made.
		if (this.throwKeyBase != 4)
		{
			this.SetBaseCoverJob2(this.throwKeyBase);
		}
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			this.m_stFielder[i].tInfo.luckFlag = false;
		}
		for (int b = 0; b <= 3; b++)
		{
			baseCover = this.GetBaseCover2(b);
			throwDis = Common.DistanceXZ(this.m_stFielder[info.part].pos, this.FielderBasePos(b));
			if (baseCover != 10)
			{
				coverDis = Common.DistanceXZ(this.m_stFielder[baseCover].pos, this.FielderBasePos(b));
			}
			else
			{
				coverDis = 0f;
			}
			float holderRunFrame = throwDis / this.GetFielderSpeed(info.part);
			float coverRunFrame = 0f;
			if (baseCover != 10)
            {
				coverRunFrame = coverDis / this.GetFielderSpeed(baseCover);
			}
			// Self-tag when the holder reaches the base sooner than its cover, is within 5 units,
			// has no cover, or is the cover; outfielders never self-tag.
			if (holderRunFrame < coverRunFrame || throwDis < 5f || baseCover == 10 || info.part == baseCover)
			{
				if (info.part != 7 && info.part != 8 && info.part != 6)
				{
					this.SetTagTargetPos(info.part, b);
					this.m_baseArriveFrame[b] = this.m_tagFrame;
					selfTag[b] = true;
					tagPositions[b] = this.m_tagPos;
					tagFrames[b] = this.m_tagFrame;
					baseTags[b] = this.m_bBaseTag;
					continue;
				}
			}
			if (this.m_relayerWho != 10)
			{
                throwWaitFrames[b] = 0;
                // The relay spot is where the relayer will be when the first throw arrives,
                // counted 20 frames early and floored at 0.
                int relayFrame = this.GetBallFrame(Common.DistanceXZ(this.m_stFielder[info.part].pos, this.m_relayerPos), info.part, -1) - 20;
				if (relayFrame < 0)
				{
					relayFrame = 0;
				}
				relayFrames[b] = (short)relayFrame;
				relayPositions[b] = Common.GetMoveTargetFrame(this.m_stFielder[this.m_relayerWho].pos, this.m_relayerPos, this.GetFielderSpeed(this.m_relayerWho) * relayFrame);
				float toRelayDis = Common.DistanceXZ(this.m_stFielder[info.part].pos, relayPositions[b]);
				float relayToBaseDis = Common.DistanceXZ(relayPositions[b], this.FielderBasePos(b));
				// Minimum throw for a relay: 60 plus a random value up to 12, since 100 / 50 is
				// integer 2.
				float relayMinDis = 60 + DefenceManager.GetRandomValue(0, ability / 50 + 10);
				// No relay when the relay man is under 20 from the base, the throw is short, or
				// going through the relay adds more than 20% distance. Example: a direct throw of
				// 80 rejects relay legs summing over 96.
				if (relayToBaseDis < 20f || throwDis < relayMinDis || toRelayDis + relayToBaseDis > throwDis * 1.2f)
				{
					skipRelay[b] = true;
				}
				else
				{
					// Relay estimate: ball to relay, relay to base, the holder's throw lead-in,
					// the relayer's catch follow-through and his throw lead-in.
					this.m_baseArriveFrame[b] = (short)this.GetBallFrame(toRelayDis, info.part, -1);
					this.m_baseArriveFrame[b] += (short)this.GetBallFrame(relayToBaseDis, this.m_relayerWho, -1);
					this.m_baseArriveFrame[b] += (short)this.m_stFielder[info.part].fam.GetAniPreFrame(FielderThrowType.Infielder);
					this.m_baseArriveFrame[b] += (short)this.m_stFielder[this.m_relayerWho].fam.GetAniAfterFrame(FielderCatchingType.NormalCatch);
					this.m_baseArriveFrame[b] += (short)this.m_stFielder[this.m_relayerWho].fam.GetAniPreFrame(FielderThrowType.Infielder);
				}
			}
			if (skipRelay[b] || this.m_relayerWho == 10)
			{
				int waitThrowBaseCoverFrame = this.GetWaitThrowBaseCoverFrame(info.part, b, baseCover);
				// Direct estimate: frames waiting for the cover, flight over the distance left
				// after running toward the base during that wait, and the throw lead-in.
				this.m_baseArriveFrame[b] = (short)(waitThrowBaseCoverFrame + this.GetBallFrame(throwDis - this.GetFielderSpeed(info.part) * waitThrowBaseCoverFrame, info.part, -1) + this.CalcThrowAniBeforeFrame(FielderThrowType.Infielder, info.part));
				throwWaitFrames[b] = (short)waitThrowBaseCoverFrame;
				// Short throws under 15 turn into a self-tag if the throw would arrive more than
				// 10 frames after the tag, or if waiting would bring the holder within 4 of the
				// base.
				if (throwDis < 15f)
				{
					this.SetTagTargetPos(info.part, b);
					if (this.m_baseArriveFrame[b] > this.m_tagFrame + 10f || throwDis - waitThrowBaseCoverFrame * this.GetFielderSpeed(info.part) < 4f)
					{
						this.m_baseArriveFrame[b] = this.m_tagFrame;
						selfTag[b] = true;
						tagPositions[b] = this.m_tagPos;
						tagFrames[b] = this.m_tagFrame;
						baseTags[b] = this.m_bBaseTag;
					}
				}
			}
		}
		// No throw at max outs or during a scene change; otherwise the throw base comes from
		// SetThrowBaseCalc.
		if (GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX || this.m_state == Fielder.State.SceneChange)
		{
			this.m_throwBase = 4;
		}
		else
		{
			this.RunnerTargetBase();
			bool flag = false;
			if (DefenceManager.GetRandomRatio(50))
			{
				flag = true;
			}
			this.m_throwBase = this.SetThrowBaseCalc();
		}
		baseCover = this.GetBaseCover(this.m_throwBase);
		// No target base: the play ends (attack rotation at max outs, else a 35-frame scene
		// change) unless an outfielder holds the ball and a relayer exists, in which case the ball
		// goes to the relayer where he stands.
		if (this.m_throwBase == 4)
		{
			if (this.m_relayerWho == 10 || (this.m_ballWho != 7 && this.m_ballWho != 8 && this.m_ballWho != 6))
			{
				if (GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX)
				{
					DefenceManager.GetInstance().AttackRotation();
				}
				else
				{
					this.SetSceneChange(Fielder.SceneChangeType.None, 35);
				}
				for (int j = 0; j < FIELDER_NUM; j++)
				{
					if (this.m_stFielder[j].job != Fielder.Job.DockOut)
					{
						this.m_stFielder[j].secondJob = Fielder.Job.None;
						this.SetJob(j, Fielder.Job.None);
					}
				}
			}
			else
			{
				this.m_relayerPos = this.m_stFielder[this.m_relayerWho].pos;
				this.SetThrowBall(this.m_stFielder[info.part].pos, this.m_relayerPos, info.part, this.m_relayerWho, info.type, info.angle);
			}
		}
		else if (selfTag[this.m_throwBase])
		{
			this.m_tagPos = tagPositions[this.m_throwBase];
			this.m_tagFrame = tagFrames[this.m_throwBase];
			this.m_bBaseTag = baseTags[this.m_throwBase];
			this.m_tagAngle = (short)Common.Angle(this.m_tagPos.x - this.m_stFielder[info.part].pos.x, this.m_tagPos.z - this.m_stFielder[info.part].pos.z);
			// Normalised to 0–359.
			if (this.m_tagAngle < 0)
			{
				this.m_tagAngle += 360;
			}
			// At first base, if the runner-tag point is farther than the base itself, the fielder
			// steps on the base instead.
			if (this.m_throwBase == 3 && !this.m_bBaseTag && Common.DistanceXZ(this.m_stFielder[info.part].pos, this.m_tagPos) > Common.DistanceXZ(this.m_stFielder[info.part].pos, this.FielderBasePos(this.m_throwBase)))
			{
				this.m_bBaseTag = true;
				this.m_tagPos = this.FielderBasePos(this.m_throwBase);
			}
			// A base tag releases the cover (and its queued job, unless the holder is the cover)
			// and sends the holder to the base. A runner tag keeps the ball in the glove and faces
			// the tag point.
			if (this.m_bBaseTag)
			{
				if (baseCover != 10)
				{
					if (baseCover != info.part)
					{
						this.m_stFielder[baseCover].secondJob = Fielder.Job.None;
					}
					this.SetJob(baseCover, Fielder.Job.None);
				}
				this.SetJob(info.part, Fielder.Job.BaseTager);
				this.SetTargetAngle(this.FielderBasePos(this.m_throwBase), info.part);
			}
			else
			{
				this.SetJob(info.part, Fielder.Job.RunnerTager);
				this.SetTargetAngle(this.m_tagPos, info.part);
				this.PositionGloveBall(info.part);
				this.SetTagType(info.part);
			}
		}
		else
		{
			// Clearing m_relayerWho here also affects later code that reads it.
			if (skipRelay[this.m_throwBase])
			{
				this.m_relayerWho = 10;
			}
			if (this.m_relayerWho != 10)
			{
				if (this.m_stFielder[info.part].tInfo.luckFlag)
				{
					baseCover = this.GetBaseCover(this.m_throwBase);
					if (baseCover == 10)
					{
						this.SetBaseCoverJob2(this.m_throwBase);
						baseCover = this.GetBaseCover(this.m_throwBase);
					}
					this.SetThrowBall(this.m_stFielder[info.part].pos, this.FielderBasePos(this.m_throwBase), info.part, baseCover, info.type, info.angle);
				}
				else
				{
					// The relay throw uses the spot computed for this base and a normal catch.
					this.m_relayerPos = relayPositions[this.m_throwBase];
					this.SetThrowBall(this.m_stFielder[info.part].pos, relayPositions[this.m_throwBase], info.part, this.m_relayerWho, FielderCatchingType.NormalCatch, info.angle);
				}
			}
			else
			{
				baseCover = this.GetBaseCover(this.m_throwBase);
				if (baseCover == 10)
				{
					this.SetBaseCoverJob2(this.m_throwBase);
					baseCover = this.GetBaseCover(this.m_throwBase);
				}
				// The holder first waits for the cover; the throw is planned from where the holder
				// will be after running toward the base during that wait.
				this.m_stFielder[info.part].tInfo.throwWaitFrame = throwWaitFrames[this.m_throwBase];
				UnityEngine.Vector3 targetPos = this.FielderBasePos(this.m_throwBase);
				throwDis = Common.DistanceXZ(this.m_stFielder[info.part].pos, this.m_stFielder[baseCover].pos);
				// Short wait-heavy throws by infielders (wait over 20, cover within 8) are, half
				// the time, thrown at once, leading the cover toward the base by one and a half
				// flight times of his running.
				if (this.m_stFielder[info.part].tInfo.throwWaitFrame > 20 && throwDis < 8f && info.part < 6 && DefenceManager.GetRandomValue(0, 100) < 50)
				{
					this.m_stFielder[info.part].tInfo.throwWaitFrame = 0;
					int leadFrame = (int)(this.GetBallFrame(throwDis, info.part, -1) * 1.5f);
					targetPos = Common.GetMoveTargetFrame(this.m_stFielder[baseCover].pos, this.FielderBasePos(this.m_throwBase), leadFrame * this.GetFielderSpeed(baseCover));
				}
				UnityEngine.Vector3 raceStartPos = Common.GetMoveTargetFrame(this.m_stFielder[info.part].pos, this.FielderBasePos(this.m_throwBase), this.m_stFielder[info.part].tInfo.throwWaitFrame * this.GetFielderSpeed(info.part));
				this.SetThrowBall(raceStartPos, targetPos, info.part, baseCover, info.type, info.angle);
				// Back-ups use the catch point as the origin of the throw direction.
				this.SetBaseCoverBackUpJob(info.cbPos, this.m_throwBase);
			}
		}
	}

	/// <summary>
	/// Reconsiders a runner tag from the fielder's current position. Self-tag is allowed where he
	/// is the cover, gets there sooner, or is within 5; otherwise he throws to the base after
	/// waiting for its cover. With no target base the play ends.
	/// </summary>
	public void BaseTagCheck2(int part)
	{
		this.SetCheckBaseFrame();
		int baseCover;
		float fielderDistance = 0;
		float coverDistance = 0;
		bool[] canTag = new bool[4];
		UnityEngine.Vector3[] tagPositions = new UnityEngine.Vector3[4];
		short[] tagFrames = new short[4];
		bool[] baseTags = new bool[4];
		if (this.throwKeyBase != 4)
		{
			this.SetBaseCoverJob2(this.throwKeyBase);
		}
		for (int i = 0; i <= 3; i++)
		{
			baseCover = this.GetBaseCover2(i);
			fielderDistance = Common.DistanceXZ(this.m_stFielder[part].pos, this.FielderBasePos(i));
			if (baseCover != 10)
			{
				coverDistance = Common.DistanceXZ(this.m_stFielder[baseCover].pos, this.FielderBasePos(i));
			}
			else
			{
				coverDistance = 0f;
			}
			float fielderFrames = fielderDistance / this.GetFielderSpeed(part);
			float coverFrames = 0f;
			if (baseCover != 10)
			{
				coverFrames = coverDistance / this.GetFielderSpeed(baseCover);
			}
			if ((baseCover == part || fielderFrames < coverFrames) || fielderDistance < 5f)
            {
				this.SetTagTargetPos(part, i);
				this.m_baseArriveFrame[i] = this.m_tagFrame;
				canTag[i] = true;
				tagPositions[i] = this.m_tagPos;
				tagFrames[i] = this.m_tagFrame;
				baseTags[i] = this.m_bBaseTag;
			}
		}
		this.SetThrowBase();
		baseCover = this.GetBaseCover(this.m_throwBase);
		if (this.m_throwBase == 4)
		{
			if (GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX)
			{
				DefenceManager.GetInstance().AttackRotation();
			}
			else
			{
				this.SetSceneChange(Fielder.SceneChangeType.None, 35);
			}
			for (int j = 0; j < FIELDER_NUM; j++)
			{
				if (this.m_stFielder[j].job != Fielder.Job.DockOut)
				{
					this.m_stFielder[j].secondJob = Fielder.Job.None;
					this.SetJob(j, Fielder.Job.None);
				}
			}
		}
		else if (canTag[this.m_throwBase])
		{
			if (baseCover != 10)
			{
				// The cover's job is cleared by direct assignment, so its counters are not reset.
				this.m_stFielder[baseCover].job = Fielder.Job.None;
			}
			this.m_tagPos = tagPositions[this.m_throwBase];
			this.m_tagFrame = tagFrames[this.m_throwBase];
			this.m_bBaseTag = baseTags[this.m_throwBase];
			if (this.m_throwBase == 3 && !this.m_bBaseTag && Common.DistanceXZ(this.m_stFielder[part].pos, this.m_tagPos) > Common.DistanceXZ(this.m_stFielder[part].pos, this.FielderBasePos(this.m_throwBase)))
			{
				this.m_bBaseTag = true;
				this.m_tagPos = this.FielderBasePos(this.m_throwBase);
			}
			if (this.m_bBaseTag)
			{
				if (baseCover != 10)
				{
					if (baseCover != part)
					{
						this.m_stFielder[baseCover].secondJob = Fielder.Job.None;
					}
					this.SetJob(baseCover, Fielder.Job.None);
				}
				this.SetJob(part, Fielder.Job.BaseTager);
			}
			else
			{
				if (this.m_stFielder[part].pos != this.m_tagPos)
				{
					// Angle measured from the tag point toward the fielder; when he stands exactly
					// on the tag point, the catch start point supplies the direction.
					this.m_tagAngle = (short)Common.Angle(this.m_stFielder[part].pos.x - this.m_tagPos.x, this.m_stFielder[part].pos.z - this.m_tagPos.z);
				}
				else
				{
					this.m_tagAngle = (short)Common.Angle(this.m_tagPos.x - this.m_realCatchInfo.caPos.x, this.m_tagPos.z - this.m_realCatchInfo.caPos.z);
				}
				if (this.m_tagAngle < 0)
				{
					this.m_tagAngle += 360;
				}
				this.SetJob(part, Fielder.Job.RunnerTager);
				this.PositionGloveBall(part);
				this.SetTagType(part);
			}
		}
		else
		{
			baseCover = this.GetBaseCover(this.m_throwBase);
			if (baseCover == 10)
			{
				this.SetBaseCoverJob2(this.m_throwBase);
				baseCover = this.GetBaseCover(this.m_throwBase);
			}
			fielderDistance = Common.DistanceXZ(this.m_stFielder[part].pos, this.FielderBasePos(this.m_throwBase));
			this.m_stFielder[part].tInfo.throwWaitFrame = (short)this.GetWaitThrowBaseCoverFrame(part, this.m_throwBase, baseCover);
			this.SetThrowBall(this.m_stFielder[part].pos, this.FielderBasePos(this.m_throwBase), part, baseCover, FielderCatchingType.NormalCatch, 0f);
			this.SetBaseCoverBackUpJob(this.m_stFielder[part].pos, this.m_throwBase);
		}
	}

	/// <summary>
	/// Frames the thrower should hold so the ball does not beat the cover: the cover's run frames
	/// minus the ball's flight frames, plus his wait and catch lead-in, floored at 0. A cover
	/// within 0.5 of the base needs no wait. Example: 6 units at 0.3 is 20 frames, minus 12 frames
	/// of flight, plus lead-in 5, gives 13.
	/// </summary>
	private int GetWaitThrowBaseCoverFrame(int catcher, int b, int baseCover)
	{
		float throwDistance = Common.DistanceXZ(this.m_stFielder[catcher].pos, this.FielderBasePos(b));
		float coverDistance = Common.DistanceXZ(this.m_stFielder[baseCover].pos, this.FielderBasePos(b));
		if (coverDistance > 0.5f)
		{
			int ballFrames = this.GetBallFrame(throwDistance, catcher, -1);
			int waitFrame = (int)(coverDistance / this.GetFielderSpeed(baseCover) - ballFrames) + this.m_stFielder[baseCover].waitFrame + this.m_stFielder[baseCover].fam.GetAniPreFrame(FielderCatchingType.NormalCatch);
			if (waitFrame < 0)
			{
				waitFrame = 0;
			}
			return waitFrame;
		}
		return 0;
	}

	/// <summary>
	/// Drives one planned catcher through approach, pre-catch, catch and follow-through using
	/// CatchAniProc. It handles balls stuck in a box or net, the stun and the timing prompt before
	/// the catch, misses and replanning, and the change to Throwing when the catch animation ends
	/// (at once for dynamic catches).
	/// </summary>
	private void CatcherCatchProc(Fielder.stCatchAniInfo info)
	{
		Fielder.CatchAniStep catchAniStep = Fielder.CatchAniStep.None;
		// Boxing ball: run to the catch point until within 3, then step the ball's frame back by
		// one. The Stick state does the same with braking at 0.2.
		if (this.ball.GetState() == Ball.State.Boxing)
		{
			if (Common.DistanceXZ(this.m_stFielder[info.part].pos, this.ball.GetCurrPos3()) > 3f)
			{
				this.RunningProc(info.part, info.caPos, this.GetFielderSpeed(info.part), false);
			}
			else
			{
				this.ball.m_frame--;
			}
			return;
		}
		if (this.ball.GetState() == Ball.State.Stick)
		{
			if (Common.DistanceXZ(this.m_stFielder[info.part].pos, this.ball.GetCurrPos3()) > 0.2f)
			{
				this.RunningProc(info.part, info.caPos, this.GetFielderSpeed(info.part), true);
			}
			else
			{
				this.ball.m_frame--;
			}
			return;
		}
		this.flag = false;
		if (!info.stopFlag)
		{
			// The catch is only allowed to succeed while still Catching and nobody else holds the
			// ball; otherwise the error animation is played.
			if (this.m_state == Fielder.State.Catching && (this.m_ballWho == 10 || this.m_ballWho == info.part))
			{
				catchAniStep = this.CatchAniProc(info.part, info.type, info.caPos, info.cbFrame - this.ball.m_frame, info.bSuc, info.cbFrame);
			}
			else
			{
				catchAniStep = this.CatchAniProc(info.part, info.type, info.caPos, info.cbFrame - this.ball.m_frame, false, info.cbFrame);
			}
		}
		if (catchAniStep == Fielder.CatchAniStep.None)
		{
			if (this.m_state != Fielder.State.Catching)
			{
				// After someone else caught the ball this catcher gives up his job and brakes.
				if (this.m_ballWho != info.part)
				{
					this.SetJob(info.part, Fielder.Job.None);
					info.stopFlag = true;
					RunStep runStep = this.BreakingProc(info.part);
					if (runStep == RunStep.StandPlay || runStep == RunStep.Standing)
                    {
						this.SecondJobSetting(info.part);
					}
				}
			}
			else if (!this.IsRunningCatchAni(info.type))
			{
				// A normal catcher already on the spot with more than 40 frames to spare and no
				// earlier misses waves the call-play; from any other animation he goes idle and
				// faces the ball.
				if (info.part == this.m_normalCatch.part && !this.m_catchMiss && this.m_baseCoverMissCount <= 0 && info.cbFrame - this.ball.m_frame > 40 && Common.DistanceXZ(this.m_stFielder[info.part].pos, info.caPos) <= 0.1f)
				{
					if (this.m_stFielder[info.part].fam.CurrentAniType() == FielderAniType.Idle)
					{
						this.m_stFielder[info.part].fam.PlayAnim(FielderAniType.CallPlay, 0f, 0f);
					}
					else if (this.m_stFielder[info.part].fam.CurrentAniType() != FielderAniType.CallPlay)
                    {
						this.m_stFielder[info.part].fam.PlayAnim(FielderAniType.Idle, 0f, 0f);
						this.SetTargetAngle(this.ball.GetCurrPos3(), info.part);
					}
				}
				else
				{
					// Otherwise he runs to the catch point at the planned speed, braking near it,
					// and faces the ball on arrival.
					RunStep runStep = this.RunningProc(info.part, info.caPos, info.runningSpeed, true);
					if (runStep == RunStep.Standing || runStep == RunStep.StandPlay)
					{
						this.SetTargetAngle(this.ball.GetCurrPos3(), info.part);
					}
				}
			}
			else
			{
				// Running catch types keep full speed through the point.
				this.RunningProc(info.part, info.caPos, info.runningSpeed, false);
			}
		}
		else if (catchAniStep == Fielder.CatchAniStep.CatchBeforeAni)
		{
			if (this.m_stFielder[info.part].job == Fielder.Job.DynamicCatcher && !PlayManager.GetInstance().m_tootaMgr.m_aIPlay)
			{
				DefenceManager.GetInstance().m_fieldViewCameraCtl.CameraSetting(FieldViewCameraControl.VIEW_TYPE.EFFECT_ZOOMTARGET);
			}
			// Exactly 3 frames before a fly catch, with skill play on and no earlier stun or miss,
			// a 20% roll stuns the catcher. Otherwise, when the player's side is defending, a
			// special catch opens the timing prompt: time scale 0, callback CatchTimmingResult,
			// and m_catchMiss set so it opens once.
			if (!info.stopFlag && this.m_state == Fielder.State.Catching && info.cbFrame - this.ball.m_frame == 3 && !this.m_stun && !this.m_catchMiss && DefenceManager.GetInstance().m_bSkill && info.cbFrame <= this.ball.m_boundFrame)
			{
				if (DefenceManager.GetRandomRatio(20))
				{
					this.SetStun(info.part, true);
					this.m_catchMiss = true;
				}
				else if (GameManager.GetInstance().m_myHomeAway == GameManager.GetInstance().GetHomeAwayDefence())
				{
					if (info.Equals(this.m_dynamicCatch) || info.Equals(this.m_slidingCatch) || info.Equals(this.m_divingCatch))
					{
						TimeScaleManager.SetTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA, null);
						TimeScaleManager.SetTimeScaleValue(TimeScaleManager.SCALETYPE.DEFENCECAMERA, 0f, null);
						DefenceManager.GetInstance().m_defenceUI.inGameCatchTimmingUI.transform.localPosition = UnityEngine.Vector3.zero;
						DefenceManager.GetInstance().m_defenceUI.inGameCatchTimmingUI.Set();
						DefenceManager.GetInstance().m_defenceUI.inGameCatchTimmingUI.onResult = new InGameCatchTimmingUI.OnResult(this.CatchTimmingResult);
						this.catchTimingInfo = info;
						this.m_catchMiss = true;
					}
				}
			}
		}
		else if (catchAniStep == Fielder.CatchAniStep.Catch)
		{
			this.m_bCameraEff = false;
			if (this.m_state == Fielder.State.Catching && (this.m_ballWho == 10 || this.m_ballWho == info.part))
			{
				// A miss deflects the ball and, on a foul-angle ball, ends the play as a foul.
				if (!info.bSuc)
				{
					this.m_catchMiss = true;
					this.CreateCatchMissBall(info, false);
					if (this.ball.m_bFoulAngle)
					{
						this.SetFoul();
						return;
					}
					bool replan = true;
					if (!this.missBallModifyFlag)
					{
						// Only the first slot in the order normal, dynamic, diving, sliding that
						// belongs to another fielder is checked. If its catch is due within the
						// next 14 frames, that catcher keeps his plan and no replan happens.
						if (info.part != this.m_normalCatch.part && this.m_normalCatch.part != 10)
						{
							if (this.m_normalCatch.cbFrame > this.ball.m_frame && this.m_normalCatch.cbFrame < this.ball.m_frame + 15)
							{
								replan = false;
							}
						}
						else if (info.part != this.m_dynamicCatch.part && this.m_dynamicCatch.part != 10)
						{
							if (this.m_dynamicCatch.cbFrame > this.ball.m_frame && this.m_dynamicCatch.cbFrame < this.ball.m_frame + 15)
							{
								replan = false;
							}
						}
						else if (info.part != this.m_divingCatch.part && this.m_divingCatch.part != 10)
						{
							if (this.m_divingCatch.cbFrame > this.ball.m_frame && this.m_divingCatch.cbFrame < this.ball.m_frame + 15)
							{
								replan = false;
							}
						}
						else if (info.part != this.m_slidingCatch.part && this.m_slidingCatch.part != 10 && this.m_slidingCatch.cbFrame > this.ball.m_frame && this.m_slidingCatch.cbFrame < this.ball.m_frame + 15)
						{
							replan = false;
						}
					}
					if (replan)
					{
						// ReSetCatcher runs before SetCheckBaseFrame and SetThrowBase because both
						// read the new catch plan through CheckCatchInfo.
						this.ReSetCatcher(info);
						this.SetCheckBaseFrame();
						this.SetThrowBase();
						this.ReSetJob2();
						return;
					}
				}
				else
				{
					this.m_realCatchInfo = info;
					this.m_firstCatcherWho = info.part;
					// A catch on or before the bounce by the holder is a fly out; when the normal
					// catcher made it, the other slots are marked failed.
					if (info.cbFrame <= this.ball.m_boundFrame && this.m_ballWho == info.part)
					{
						if (info.Equals(this.m_normalCatch))
						{
							this.m_dynamicCatch.bSuc = false;
							this.m_slidingCatch.bSuc = false;
							this.m_divingCatch.bSuc = false;
						}
						this.m_bFlyOut = true;
					}
					// Other planned catchers who have not started their planned catch animation
					// are released.
					if (this.m_normalCatch.part != 10 && info.part != this.m_normalCatch.part && this.m_stFielder[this.m_normalCatch.part].job == Fielder.Job.NormalCatcher && (int)this.m_stFielder[this.m_normalCatch.part].fam.CurrentAni(FielderAniType.Catch) != (int)this.m_normalCatch.type)
					{
						this.SetJob(this.m_normalCatch.part, Fielder.Job.None);
					}
					if (this.m_dynamicCatch.part != 10 && info.part != this.m_dynamicCatch.part && this.m_stFielder[this.m_dynamicCatch.part].job == Fielder.Job.DynamicCatcher && (int)this.m_stFielder[this.m_dynamicCatch.part].fam.CurrentAni(FielderAniType.Catch) != (int)this.m_dynamicCatch.type)
					{
						this.SetJob(this.m_dynamicCatch.part, Fielder.Job.None);
					}
					if (this.m_slidingCatch.part != 10 && info.part != this.m_slidingCatch.part && this.m_stFielder[this.m_slidingCatch.part].job == Fielder.Job.SlidingCatcher && (int)this.m_stFielder[this.m_slidingCatch.part].fam.CurrentAni(FielderAniType.Catch) != (int)this.m_slidingCatch.type)
					{
						this.SetJob(this.m_slidingCatch.part, Fielder.Job.None);
					}
					if (this.m_divingCatch.part != 10 && info.part != this.m_divingCatch.part && this.m_stFielder[this.m_divingCatch.part].job == Fielder.Job.DivingCatcher && (int)this.m_stFielder[this.m_divingCatch.part].fam.CurrentAni(FielderAniType.Catch) != (int)this.m_divingCatch.type)
					{
						this.SetJob(this.m_divingCatch.part, Fielder.Job.None);
					}
					if (this.m_backUpCatch.part != 10)
					{
						this.SetJob(this.m_backUpCatch.part, Fielder.Job.None);
					}
					// A dynamic catch throws from the catch frame instead of waiting for the
					// animation to end, and jump throws also drop the follow-through wait.
					if (this.m_dynamicCatch.part == info.part)
					{
						this.SetSecondJob();
						this.SetState(Fielder.State.Throwing);
						this.ReSetJob();
						this.BaseTagCheck(info);
						if (this.m_throwBase != 4 && (this.m_stFielder[info.part].tInfo.type == FielderThrowType.JumpBehind || this.m_stFielder[info.part].tInfo.type == FielderThrowType.Jump))
						{
							this.m_stFielder[info.part].waitFrame = 0;
						}
					}
				}
			}
		}
		if (catchAniStep == Fielder.CatchAniStep.CatchAniEnd)
		{
			// After a clean ground catch with skill play on, a 20% roll stuns the holder without
			// replanning; the throw is then planned when FielderProc sees the stun end.
			if (!this.m_bFlyOut && !this.m_catchMiss && info.bSuc && this.m_ballWho == info.part && DefenceManager.GetRandomRatio(20) && DefenceManager.GetInstance().m_bSkill)
			{
				this.SetStun(info.part, false);
				this.SetState(Fielder.State.Throwing);
				this.ReSetJob();
				return;
			}
			// Still Catching: queue cover duties, and if this fielder holds the ball switch to
			// Throwing and plan the throw. After the state has changed, the catcher drops his job.
			if (this.m_state == Fielder.State.Catching)
			{
				this.SetSecondJob();
				if (info.bSuc && this.m_ballWho == info.part)
				{
					this.SetState(Fielder.State.Throwing);
					this.ReSetJob();
					this.BaseTagCheck(info);
				}
			}
			else
			{
				this.SetJob(info.part, Fielder.Job.None);
				this.SecondJobSetting(info.part);
			}
		}
	}

	/// <summary>
	/// Applies the timing prompt's result to the slot that still equals the stored copy: Good or
	/// Perfect succeed, anything else fails. The slow-motion override is then ended.
	/// </summary>
	private void CatchTimmingResult(InGameCatchTimmingUI.Result result)
	{
		bool success = false;
		if (result == InGameCatchTimmingUI.Result.Bad || result == InGameCatchTimmingUI.Result.TimeOver)
		{
			success = false;
		}
		else if (result == InGameCatchTimmingUI.Result.Good || result == InGameCatchTimmingUI.Result.Perfect)
		{
			success = true;
		}
		if (this.catchTimingInfo.Equals(this.m_divingCatch))
		{
			this.m_divingCatch.bSuc = success;
		}
		else if (this.catchTimingInfo.Equals(this.m_dynamicCatch))
		{
			this.m_dynamicCatch.bSuc = success;
		}
		else if (this.catchTimingInfo.Equals(this.m_slidingCatch))
		{
			this.m_slidingCatch.bSuc = success;
		}
		else if (this.catchTimingInfo.Equals(this.m_normalCatch))
		{
			this.m_normalCatch.bSuc = success;
		}
		TimeScaleManager.EndTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA, null);
	}

	/// <summary>
	/// Pushes fielders within 3 of a boxed ball to 5 units behind it, opposite their facing, makes
	/// them idle for 15 frames, and replans the catch.
	/// </summary>
	public void BallBoxing()
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			if (Common.DistanceXZ(this.m_stFielder[i].pos, this.ball.GetCurrPos3()) < 3f)
			{
				this.m_stFielder[i].pos = Common.GetMoveAngleFrame(this.ball.GetCurrPos3(), this.m_stFielder[i].angle - 180f, 5f);
				this.m_stFielder[i].fielderPrefab.position = this.m_stFielder[i].pos;
				this.m_stFielder[i].prePos = this.m_stFielder[i].pos;
				this.m_stFielder[i].fam.PlayAnim(FielderAniType.Idle, 0f, 0f);
				this.m_stFielder[i].waitFrame = 15;
			}
		}
		this.CatcherReset();
	}

	public void BallStick()
	{
		this.CatcherReset();
	}

	/// <summary>
	/// Throws away the current catch plan after the ball's path changed. Every job is cleared,
	/// fielders in a pre-catch animation switch to the catch error, the others wait 10 more frames,
	/// and the catch, throw base and support jobs are replanned from scratch.
	/// </summary>
	public void CatcherReset()
	{
		TimeScaleManager.EndTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA, null);
		Fielder.stCatchAniInfo info;
		info = new Fielder.stCatchAniInfo();
		info.part = 10;
		this.m_relayerWho = 10;
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			this.SetJob(i, Fielder.Job.None);
			if (this.m_stFielder[i].fam.CurrentAniType() == FielderAniType.CatchBefore)
			{
				int catchType = (int)this.m_stFielder[i].fam.CurrentAni(FielderAniType.CatchBefore);
				int framesLeft = this.m_stFielder[i].fam.GetAniTotFrame((FielderCatchingType)catchType) - this.m_stFielder[i].fam.m_aniFrame;
				// A fielder mid-lead-in gets 10 more frames only if his wait already outlasts the
				// rest of that animation.
				if (this.m_stFielder[i].waitFrame > framesLeft)
				{
					this.m_stFielder[i].waitFrame += 10;
				}
				this.m_stFielder[i].fam.SetParameter("bCatchError", true);
				this.m_stFielder[i].fam.SetHandIK(false, true, null);
			}
			else
			{
				this.m_stFielder[i].waitFrame += 10;
			}
		}
		// The empty plan has part 10, so the new catcher is always turned toward the catch point.
		this.ReSetCatcher(info);
		this.SetCheckBaseFrame();
		this.SetThrowBase();
		this.ReSetJob2();
		DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(this.ball.m_ballObj, UnityEngine.Vector3.zero, -1f);
	}

	/// <summary>
	/// While Catching, the relayer runs to the relay spot and faces the ball. During Throwing, if
	/// he is the taker he catches (always successfully), then either throws on to the chosen base's
	/// cover where it stands or ends the play; otherwise he keeps moving to the spot.
	/// </summary>
	private void RelayerProc(int part)
	{
		if (this.m_state == Fielder.State.Catching)
		{
			RunStep runStep = this.RunningProc(part, this.m_relayerPos, true);
			if (runStep == RunStep.Standing || runStep == RunStep.StandPlay)
			{
				this.SetAngleBall(part);
				return;
			}
		}
		else
		{
			if (this.m_ballTaker == part)
			{
				Fielder.CatchAniStep catchAniStep = this.CatchAniProc(part, this.m_stFielder[part].cInfo.type, this.m_stFielder[part].cInfo.caPos, this.m_stFielder[part].cInfo.cbFrame - this.ball.m_frame, true, this.m_stFielder[part].cInfo.cbFrame);
				if (catchAniStep == Fielder.CatchAniStep.None)
				{
					this.SideStepProc(part, this.m_stFielder[part].cInfo.caPos);
					return;
				}
				if (catchAniStep == Fielder.CatchAniStep.CatchBeforeAni)
				{
					return;
				}
				if (catchAniStep == Fielder.CatchAniStep.CatchAniEnd)
				{
					this.m_ballTaker = 10;
					this.SetCheckBaseFrame();
					this.SetThrowBase();
					if (this.m_throwBase == 4)
					{
						if (GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX)
						{
							DefenceManager.GetInstance().AttackRotation();
						}
						else
						{
							this.SetSceneChange(Fielder.SceneChangeType.None, 35);
						}
						for (int i = 0; i < FIELDER_NUM; i++)
						{
							if (this.m_stFielder[i].job != Fielder.Job.DockOut)
							{
								this.m_stFielder[i].secondJob = Fielder.Job.None;
								this.SetJob(i, Fielder.Job.None);
							}
						}
						if (part >= 4)
						{
							int throwParachutFrame = -1;
							if (throwParachutFrame != -1)
							{
								this.PlayAnimThrow(FielderThrowType.Cancel, part, 0f);
								this.PositionThrowHandBall(part);
							}
						}
					}
					else
					{
						this.SetBaseCoverJob2(this.m_throwBase);
						int baseCover = this.GetBaseCover(this.m_throwBase);
						this.SetThrowBall(this.m_stFielder[part].pos, this.m_stFielder[baseCover].pos, part, baseCover, FielderCatchingType.NormalCatch, 0f);
					}
				}
			}
			else
			{
				RunStep runStep = this.RunningProc(part, this.m_relayerPos, false);
				if (runStep == RunStep.Standing || runStep == RunStep.StandPlay)
				{
					this.SetAngleBall(part);
				}
			}
		}
	}

	/// <summary>
	/// Runs a base cover. As taker he closes on the take point (running if already running,
	/// otherwise side-stepping) and catches: a completed catch shows SAFE and queues the cover duty
	/// again, while a drop counts a miss, deflects the ball and replans with the state back in
	/// Catching. Otherwise he runs to the base and faces the ball.
	/// </summary>
	private void BaseCoverProc(int part, int b)
	{
		if (this.m_ballTaker == part)
		{
			Fielder.CatchAniStep catchAniStep = this.CatchAniProc(part, this.m_stFielder[part].cInfo.type, this.m_stFielder[part].cInfo.caPos, this.m_stFielder[part].cInfo.cbFrame - this.ball.m_frame, this.m_stFielder[part].cInfo.bSuc, this.m_stFielder[part].cInfo.cbFrame);
			if (catchAniStep == Fielder.CatchAniStep.None && this.m_ballWho != part)
			{
				RunStep runStep = RunStep.None;
				if (this.m_stFielder[part].fam.CurrentAniType() == FielderAniType.Run)
				{
					runStep = this.RunningProc(part, this.m_stFielder[part].cInfo.caPos, true);
				}
				else
				{
					runStep = this.SideStepProc(part, this.m_stFielder[part].cInfo.caPos);
				}
				if (runStep == RunStep.StandPlay || runStep == RunStep.Standing)
				{
					this.SetAngleBall(part);
				}
			}
			if (catchAniStep != Fielder.CatchAniStep.CatchBeforeAni)
			{
				if (catchAniStep != Fielder.CatchAniStep.Catch)
				{
					if (catchAniStep == Fielder.CatchAniStep.CatchAniEnd)
					{
						PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_SAFE);
						if (b == 3)
						{
                            this.m_stFielder[part].secondJob = Fielder.Job.Cover_1B;
						}
						else if (b == 2)
						{
                            this.m_stFielder[part].secondJob = Fielder.Job.Cover_2B;
						}
						else if (b == 1)
						{
                            this.m_stFielder[part].secondJob = Fielder.Job.Cover_3B;
						}
						else if (b == 0)
						{
                            this.m_stFielder[part].secondJob = Fielder.Job.Cover_Home;
						}
						this.m_ballTaker = 10;
					}
				}
				else
				{
					this.m_bCameraEff = false;
					if (!this.m_stFielder[part].cInfo.bSuc)
					{
						this.m_baseCoverMissCount++;
						this.m_ballTaker = 10;
						this.SetJob(part, Fielder.Job.None);
						this.m_stFielder[part].waitFrame = 8;
						this.CreateCatchMissBall(this.m_stFielder[part].cInfo, true);
						// Set directly, not through SetState, so m_frame keeps counting.
						this.m_state = Fielder.State.Catching;
						this.ReSetCatcher(this.m_stFielder[part].cInfo);
						this.SetCheckBaseFrame();
						this.SetThrowBase();
						this.ReSetJob2();
					}
				}
			}
		}
		else
		{
			RunStep runStep = this.RunningProc(part, this.FielderBasePos(b), true);
			if (runStep == RunStep.StandPlay || runStep == RunStep.Standing)
			{
				this.SetAngleBall(part);
			}
			else if (runStep == RunStep.None)
			{
				this.SetTargetAngle(this.FielderBasePos(b), part);
			}
		}
	}

	/// <summary>
	/// Runs one frame of a throw. During throwWaitFrame the thrower runs toward the target base and
	/// stands once within 3. Frame 0 starts the animation and places the ball, the animation's
	/// lead-in frame releases it, the last frame applies the queued job, and 15 frames later the
	/// job is dropped. Jump-behind throws turn gradually and running throws keep moving.
	/// </summary>
	private void ThrowerProc(int part)
	{
		ref Fielder.stThrowAniInfo throwInfo = ref this.m_stFielder[part].tInfo;
        short throwWaitFrame = (short)(throwInfo.throwWaitFrame - 1);
		throwInfo.throwWaitFrame = throwWaitFrame;
        if (throwWaitFrame >= 0)
        {
			if (Common.DistanceXZ(this.m_stFielder[part].pos, this.FielderBasePos(this.m_throwBase)) > 3f)
			{
				this.RunningProc(part, this.FielderBasePos(this.m_throwBase), true);
				return;
			}
			this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			return;
		}
		int aniTotFrame = this.m_stFielder[part].fam.GetAniTotFrame(this.m_stFielder[part].tInfo.type);
		if (this.m_stFielder[part].tInfo.throwAniFrame == 0)
		{
			this.PlayAnimThrow(this.m_stFielder[part].tInfo.type, part, 0f);
			// Flat throws slow the defence camera to half speed.
			if (this.m_stFielder[part].tInfo.luckFlag)
			{
				TimeScaleManager.SetTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA, null);
				TimeScaleManager.SetTimeScaleValue(TimeScaleManager.SCALETYPE.DEFENCECAMERA, 0.5f, null);
			}
			if (this.m_stFielder[part].tInfo.type == FielderThrowType.Toss)
			{
				this.PositionGloveBall(part);
			}
			else
			{
				this.PositionThrowHandBall(part);
			}
			// Jump-behind throws start facing away from the target.
			if (this.m_stFielder[part].tInfo.type == FielderThrowType.JumpBehind)
			{
				this.SetAngle(this.m_stFielder[part].angle - 180f, part);
			}
			else
			{
				float angle = Common.Angle(this.m_stFielder[part].tInfo.throwTargetPos.x - this.m_stFielder[part].pos.x, this.m_stFielder[part].tInfo.throwTargetPos.z - this.m_stFielder[part].pos.z);
				this.SetAngle(angle, part);
			}
			// The thrower watches the receiver during the throw.
			this.m_stFielder[part].fam.SetLookAt(true, this.m_stFielder[this.m_ballTakerTemp].fielderPrefab);
		}
		else if (this.m_stFielder[part].fam.GetAniPreFrame(this.m_stFielder[part].tInfo.type) == this.m_stFielder[part].tInfo.throwAniFrame)
		{
			// Release: the ball leaves from the glove for a toss and from the throwing hand
			// otherwise, aimed at throwTargetPos.
			UnityEngine.Vector3 releasePos;
			if (this.m_stFielder[part].tInfo.type == FielderThrowType.Toss)
			{
				releasePos = this.m_stFielder[part].fam.GetCatchGloveTransform().position;
			}
			else
			{
				releasePos = this.m_stFielder[part].fam.GetThrowHandTransform().position;
			}
			this.m_stFielder[part].tInfo.throwDis = Common.DistanceXZ(releasePos, this.m_stFielder[part].tInfo.throwTargetPos);
			this.m_stFielder[part].tInfo.throwAngleY = this.GetThrowBallAngleY(this.m_stFielder[part].tInfo.throwDis, part);
			this.m_stFielder[part].tInfo.throwAngleX = Common.Angle(this.m_stFielder[part].tInfo.throwTargetPos.x - releasePos.x, this.m_stFielder[part].tInfo.throwTargetPos.z - releasePos.z);
			// A throw to the relayer is never flat.
			if (this.m_stFielder[this.m_ballTakerTemp].job == Fielder.Job.Relayer)
			{
				this.m_stFielder[part].tInfo.luckFlag = false;
			}
			// Flat throws use 40% of the table angle (20° becomes 8°) and are capped at speed 45.
			if (this.m_stFielder[part].tInfo.luckFlag)
			{
				this.m_stFielder[part].tInfo.throwAngleY *= 0.4f;
			}
			// Distance floored at 1 before solving for launch speed.
			if (this.m_stFielder[part].tInfo.throwDis < 1f)
			{
				this.m_stFielder[part].tInfo.throwDis = 1f;
			}
			this.m_stFielder[part].tInfo.throwV0 = Common.GetArcV0(this.m_stFielder[part].tInfo.throwDis, this.m_stFielder[part].tInfo.throwAngleY, Ball.GRAVITY);
			if (this.m_stFielder[part].tInfo.luckFlag && this.m_stFielder[part].tInfo.throwV0 > 45f)
			{
				this.m_stFielder[part].tInfo.throwV0 = 45f;
			}
			this.ball.SetBall(this.m_stFielder[part].tInfo.throwAngleX, this.m_stFielder[part].tInfo.throwAngleY, this.m_stFielder[part].tInfo.throwV0, releasePos, false, this.m_stFielder[part].tInfo.luckFlag, false);
			this.ball.CreateBall(0,1);
			this.m_stFielder[part].tInfo.luckFlag = false;
			// SetBallTake reads ball.m_position for the take frame, so it is called after SetBall
			// and CreateBall here; luckFlag is cleared first.
			this.SetBallTake(releasePos, part, this.m_ballTakerTemp);
			this.m_ballWho = 10;
			DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(this.ball.m_ballObj.transform, UnityEngine.Vector3.zero, -1f);
			if (DefenceManager.GetInstance().m_fieldViewCameraCtl.m_viewType == FieldViewCameraControl.VIEW_TYPE.EFFECT_ZOOMTARGET)
			{
				DefenceManager.GetInstance().m_fieldViewCameraCtl.CameraSetting(FieldViewCameraControl.VIEW_TYPE.DEFENSE);
			}
		}
		else if (aniTotFrame == this.m_stFielder[part].tInfo.throwAniFrame)
		{
			this.SecondJobSetting(part);
		}
		else if (aniTotFrame + 15f < this.m_stFielder[part].tInfo.throwAniFrame && this.m_stFielder[part].job == Fielder.Job.Thrower)
		{
			this.SetJob(part, Fielder.Job.None);
		}
		// Over the first 15 frames a jump-behind thrower turns 10% of the remaining angle per
		// frame toward the target.
		if (this.m_stFielder[part].tInfo.type == FielderThrowType.JumpBehind)
		{
			if (this.m_stFielder[part].tInfo.throwAniFrame < 15)
			{
				float targetAngle = Common.Angle(this.m_stFielder[part].tInfo.throwTargetPos.x - this.m_stFielder[part].pos.x, this.m_stFielder[part].tInfo.throwTargetPos.z - this.m_stFielder[part].pos.z);
				targetAngle = UnityEngine.Mathf.LerpAngle(this.m_stFielder[part].angle, targetAngle, 0.1f);
				this.SetAngle(targetAngle, part);
			}
		}
        else if (this.m_stFielder[part].tInfo.type == FielderThrowType.Running || this.m_stFielder[part].tInfo.type == FielderThrowType.RunningFast)
        {
			// Running throws carry the thrower 0.1 units per frame toward the target.
			this.MovingProc(part, this.m_stFielder[part].tInfo.throwTargetPos, 0.1f);
		}
		this.m_stFielder[part].tInfo.throwAniFrame++;
	}

	/// <summary>
	/// Plans the receiver's catch of a throw. The take point is the foot of the perpendicular from
	/// the receiver (or a cover's expected position) to the throw line; the take frame is found on
	/// the ball's path, and for a base cover success is rolled.
	/// </summary>
	private void SetBallTake(UnityEngine.Vector3 stPos, int thrower, int taker)
	{
		this.m_ballTaker = this.m_ballTakerTemp;
		float dx = this.m_stFielder[thrower].tInfo.throwTargetPos.x - stPos.x;
		float dz = this.m_stFielder[thrower].tInfo.throwTargetPos.z - stPos.z;
		// Vertical and horizontal throw lines use ±9999 slopes. Example: a throw along +x from the
		// origin with the taker at (10, 3) gives slopes 0 and -9999, so the take point is (10, 0).
		float throwSlope;
		if (dx == 0f)
		{
			throwSlope = 9999f;
		}
		else
		{
			throwSlope = dz / dx;
		}
		float takeSlope;
		if (dz == 0f)
		{
			takeSlope = -9999f;
		}
		else
		{
			takeSlope = dx / dz * -1f;
		}
		UnityEngine.Vector2 intersection = UnityEngine.Vector2.zero;
		// A cover who cannot reach the base within the flight is aimed at a point 1.5 short of how
		// far he can run; otherwise the base itself is used.
		if (this.m_throwBase != 4 && taker == this.GetBaseCover(this.m_throwBase))
		{
			int frame = Common.GetFrame(this.m_stFielder[thrower].tInfo.throwV0, this.m_stFielder[thrower].tInfo.throwAngleY, this.m_stFielder[thrower].tInfo.throwDis);
			float coverDistance = Common.DistanceXZ(this.FielderBasePos(this.m_throwBase), this.m_stFielder[this.m_ballTaker].pos);
			float coverRun = this.GetFielderSpeed(this.m_ballTaker) * frame;
			if (coverRun < coverDistance)
			{
				coverRun -= 1.5f;
				if (coverRun < 0f)
				{
					coverRun = 0f;
				}
				UnityEngine.Vector3 coverPos = Common.GetMoveTargetFrame(this.m_stFielder[this.m_ballTaker].pos, this.FielderBasePos(this.m_throwBase), coverRun);
				intersection = Common.GetIntersection(throwSlope, new UnityEngine.Vector2(stPos.x, stPos.z), takeSlope, new UnityEngine.Vector2(coverPos.x, coverPos.z));
			}
			else
			{
				intersection = Common.GetIntersection(throwSlope, new UnityEngine.Vector2(stPos.x, stPos.z), takeSlope, new UnityEngine.Vector2(this.FielderBasePos(this.m_throwBase).x, this.FielderBasePos(this.m_throwBase).z));
			}
		}
		else
		{
			intersection = Common.GetIntersection(throwSlope, new UnityEngine.Vector2(stPos.x, stPos.z), takeSlope, new UnityEngine.Vector2(this.m_stFielder[this.m_ballTaker].pos.x, this.m_stFielder[this.m_ballTaker].pos.z));
		}
		this.m_stFielder[taker].cInfo.cbPos = new UnityEngine.Vector3(intersection.x, 0f, intersection.y);
		this.m_stFielder[taker].cInfo.caPos = new UnityEngine.Vector3(intersection.x, 0f, intersection.y);
		this.m_stFielder[taker].cInfo.cbFrame = this.GetTakeBallFrame(stPos, this.m_stFielder[taker].cInfo.cbPos, this.m_stFielder[thrower].tInfo.throwV0, this.m_stFielder[thrower].tInfo.throwAngleX, this.m_stFielder[thrower].tInfo.throwAngleY, this.m_stFielder[thrower].tInfo.throwDis);
		// The take point becomes the ball's 3D position at the take frame.
		this.m_stFielder[taker].cInfo.cbPos = this.ball.m_position[this.m_stFielder[taker].cInfo.cbFrame];
		this.m_stFielder[taker].cInfo.bSuc = true;
		if (taker == this.GetBaseCover(this.m_throwBase))
		{
			this.SetCatchAniEtc(taker);
			float catchRate = 97f;
			if (this.m_stFielder[taker].job == Fielder.Job.Cover_1B)
			{
				catchRate = 98f;
			}
			// Example: 97 + 1.6666666 = 98.67, so a draw below 9866 of 10000 succeeds (9966 at
			// first base); after an earlier drop the catch always succeeds.
			catchRate += 1.6666666f;
			int randomValue = DefenceManager.GetRandomValue(0, 10000);
			if (randomValue < (int)(catchRate * 100f) || this.m_baseCoverMissCount > 0)
			{
				this.m_stFielder[taker].cInfo.bSuc = true;
				return;
			}
			this.m_stFielder[taker].cInfo.bSuc = false;
			return;
		}
		else
		{
			this.SetCatchAniEtc(taker);
			this.m_stFielder[taker].cInfo.bSuc = true;
		}
	}

	/// <summary>
	/// Finds the take frame: starting 20 frames before the predicted flight end, it scans up to 100
	/// frames for the ball passing tPos along the throw's dominant axis, and returns the frame just
	/// before. With no crossing it returns the predicted end.
	/// </summary>
	private int GetTakeBallFrame(UnityEngine.Vector3 stPos, UnityEngine.Vector3 tPos, float v0, float aX, float aY, float dis)
	{
		int startFrame = Common.GetFrame(v0, aY, dis) - 20;
		if (startFrame < 0)
		{
			startFrame = 0;
		}
		bool crossed = false;
		int takeFrame = startFrame + 20;
		for (int i = startFrame; i < startFrame + 100; i++)
		{
			// Dominant axis by throw angle: within 45° of +x checks x rising, 45–135 checks z
			// rising, beyond 135 checks x falling, and -135 to -45 checks z falling.
			if (UnityEngine.Mathf.Abs(aX) <= 45f)
			{
				if (this.ball.m_position[i].x >= tPos.x)
                {
					crossed = true;
				}
			}
			else if (aX > 45f && aX <= 135f)
            {
				if (this.ball.m_position[i].z >= tPos.z)
                {
					crossed = true;
				}
			}
			else if (UnityEngine.Mathf.Abs(aX) > 135f)
            {
				if (this.ball.m_position[i].x <= tPos.x)
                {
					crossed = true;
				}
			}
			else if (aX < -45f && aX >= -135f)
            {
				if (this.ball.m_position[i].z <= tPos.z)
				{
					crossed = true;
				}
			}
			if (crossed)
			{
				takeFrame = i - 1;
				break;
			}
		}
		return takeFrame;
	}

	/// <summary>
	/// Chases the runner-tag point until it is within reach of the tag lunge (distance run during
	/// its lead-in plus 2.5), then plays the tag run. At the lead-in frame the point is pushed on
	/// along the tag angle, and at the end of the animation the situation is reconsidered through
	/// BaseTagCheck2.
	/// </summary>
	private void RunnerTagProc(int part)
	{
		if (this.m_throwTargetRunner != -1)
		{
			if (this.m_tagType == 0)
			{
				float tagRunDistance = this.GetDistanceRun(this.m_stFielder[part].fam.GetAniPreFrame(FielderAniTagType.TagRun), part) + 2.5f;
				float tagDistance = Common.DistanceXZ(this.m_tagPos, this.m_stFielder[part].pos);
				if (tagDistance <= tagRunDistance || this.m_stFielder[part].fam.CurrentAniType() == FielderAniType.Tag)
				{
					if (this.m_stFielder[part].fam.CurrentAniType() != FielderAniType.Tag)
					{
						this.SetTargetAngle(this.m_tagPos, part);
						this.PlayAnimTag(FielderAniTagType.TagRun, part);
					}
					if (this.m_stFielder[part].fam.m_aniFrame == this.m_stFielder[part].fam.GetAniPreFrame(FielderAniTagType.TagRun))
					{
						this.m_tagPos = Common.GetMoveAngleFrame(this.m_tagPos, this.m_tagAngle, this.m_stFielder[part].fam.GetAniAfterFrame(FielderAniTagType.TagRun) * 0.13f);
					}
					else if (this.m_stFielder[part].fam.m_aniFrame >= this.m_stFielder[part].fam.GetAniTotFrame(FielderAniTagType.TagRun))
					{
						this.BaseTagCheck2(part);
					}
					// After the lead-in the fielder moves 0.13 per frame, the rate used to extend
					// the tag point; before it he moves at full speed.
					if (this.m_stFielder[part].fam.m_aniFrame > this.m_stFielder[part].fam.GetAniPreFrame(FielderAniTagType.TagRun))
					{
						this.MovingProc(part, this.m_tagPos, 0.13f);
						return;
					}
					this.MovingProc(part, this.m_tagPos, this.GetFielderSpeed(part));
				}
				else
				{
					this.RunningProc(part, this.m_tagPos, true);
				}
			}
		}
		else
		{
			this.BaseTagCheck2(part);
		}
	}

	private void BaseTagProc(int part)
	{
	}

	/// <summary>
	/// Stuns a fielder for 80 frames, spawning one effect for the ball holder and another for
	/// anyone else, and points the camera at him. resetFlag also discards the catch plan through
	/// CatcherReset.
	/// </summary>
	public void SetStun(int part, bool resetFlag = true)
	{
		this.m_stun = true;
		this.m_stFielder[part].waitFrame = 80;
		this.m_stFielder[part].fam.SetParameter("bStun", true);
		if (this.m_ballWho == part)
		{
			this.m_stunEffect = UnityEngine.Object.Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect("InGame/Effect_Character/fxp_mata_StealthCreeper_casting_01"), this.m_stFielder[part].fielderPrefab.position, UnityEngine.Quaternion.identity);
		}
		else
		{
			this.m_stunEffect = UnityEngine.Object.Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect("InGame/Effect_Character/fxp_mata_SoulCurse_casting_01"), this.m_stFielder[part].fielderPrefab.position, UnityEngine.Quaternion.identity);
		}
		if (resetFlag)
		{
			this.CatcherReset();
		}
		DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(this.m_stFielder[part].fielderPrefab, UnityEngine.Vector3.zero, 30f);
	}

	/// <summary>
	/// Idle behaviour. The holder looks at the pitcher, or at the catcher when he is the pitcher,
	/// and turns to him after a normal or hand catch; everyone else looks at the ball. Every third
	/// frame the fielder turns fully when off by more than 45° and returns to standing unless a
	/// throw-cancel animation is still playing.
	/// </summary>
	public void NoneJobProc(int part)
	{
		UnityEngine.Transform lookTarget = null;
		if (this.m_ballWho == part)
		{
			if (lookTarget == null)
			{
				if (part == 0)
				{
					lookTarget = this.m_stFielder[1].fielderPrefab;
				}
				else
				{
					lookTarget = this.m_stFielder[0].fielderPrefab;
				}
			}
			if ((int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.Catch) == (int)FielderCatchingType.NormalCatch || (int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.Catch) == (int)FielderCatchingType.HandCatch)
			{
				this.SetTargetAngle(lookTarget.position, part);
			}
		}
		else
		{
			lookTarget = this.ball.m_ballObj.transform;
		}
		if (this.m_frame % 3 == 0)
		{
			int targetAngle = (int)Common.Angle(lookTarget.position.x - this.m_stFielder[part].pos.x, lookTarget.position.z - this.m_stFielder[part].pos.z);
			float angleDiff = Common.DiffAngle(this.m_stFielder[part].angle, targetAngle);
			if (UnityEngine.Mathf.Abs(angleDiff) > 45f)
			{
				this.SetAngle(targetAngle, part);
			}
			this.m_stFielder[part].fam.SetLookAt(true, lookTarget);
			if ((int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.Throw) == (int)FielderThrowType.Cancel)
			{
				if (this.m_stFielder[part].fam.m_aniFrame >= this.m_stFielder[part].fam.GetAniTotFrame(FielderThrowType.Cancel))
				{
					this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
				}
			}
			else
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			}
		}
	}

	/// <summary>
	/// Scripted return throw. Frame 10 stands, frames 21–34 walk toward whichever of the first or
	/// third baseman has CatcherBallTaker, frame 35 starts an infielder throw, the animation's
	/// lead-in frame releases a 15° throw, and the end of the animation sends the thrower off.
	/// </summary>
	private void CatcherThrowerProc(int part)
	{
		if (this.m_stFielder[part].jobFrame > 9)
		{
			if (this.m_stFielder[part].jobFrame == 10)
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
				return;
			}
			if (this.m_stFielder[part].jobFrame > 20 && this.m_stFielder[part].jobFrame < 35)
			{
				int taker = 10;
				if (this.m_stFielder[2].job == Fielder.Job.CatcherBallTaker)
				{
					taker = 2;
				}
				else if (this.m_stFielder[3].job == Fielder.Job.CatcherBallTaker)
				{
					taker = 3;
				}
				this.m_stFielder[part].tInfo.throwTargetPos = this.m_stFielder[taker].pos;
				this.WalkingProc(part, this.m_stFielder[taker].pos);
				return;
			}
			if (this.m_stFielder[part].jobFrame == 35)
			{
				this.m_stFielder[part].tInfo.type = FielderThrowType.Infielder;
				this.PlayAnimThrow(this.m_stFielder[part].tInfo.type, part, 0f);
				this.SetTargetAngle(this.m_stFielder[part].tInfo.throwTargetPos, part);
				this.PositionThrowHandBall(part);
				return;
			}
			if (this.m_stFielder[part].fam.m_aniFrame == this.m_stFielder[part].fam.GetAniPreFrame(FielderThrowType.Infielder))
			{
				int taker = 10;
				if (this.m_stFielder[2].job == Fielder.Job.CatcherBallTaker)
				{
					taker = 2;
				}
				else if (this.m_stFielder[3].job == Fielder.Job.CatcherBallTaker)
				{
					taker = 3;
				}
				this.m_ballTakerTemp = taker;
				UnityEngine.Vector3 releasePos = this.m_stFielder[part].fam.GetThrowHandTransform().position;
				this.m_stFielder[part].tInfo.throwAniFrame = 0;
				this.m_stFielder[part].tInfo.throwAngleY = 15f;
				this.m_stFielder[part].tInfo.throwAngleX = Common.Angle(this.m_stFielder[part].tInfo.throwTargetPos.x - releasePos.x, this.m_stFielder[part].tInfo.throwTargetPos.z - releasePos.z);
				this.m_stFielder[part].tInfo.throwDis = Common.DistanceXZ(this.m_stFielder[part].tInfo.throwTargetPos, releasePos);
				this.m_stFielder[part].tInfo.throwV0 = Common.GetArcV0(this.m_stFielder[part].tInfo.throwDis, this.m_stFielder[part].tInfo.throwAngleY, Ball.GRAVITY);
				this.ball.SetBall(this.m_stFielder[part].tInfo.throwAngleX, this.m_stFielder[part].tInfo.throwAngleY, this.m_stFielder[part].tInfo.throwV0, releasePos, false, false, false);
				this.ball.CreateBall(0, 1);
				this.m_stFielder[part].tInfo.luckFlag = false;
				this.m_ballWho = 10;
				this.SetBallTake(releasePos, part, taker);
				return;
			}
			if (this.m_stFielder[part].fam.m_aniFrame == this.m_stFielder[part].fam.GetAniTotFrame(this.m_stFielder[part].tInfo.type))
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
				this.SetJob(part, Fielder.Job.DockOut);
			}
		}
	}

	/// <summary>
	/// The taker of the scripted throw catches it and then leaves for the dugout.
	/// </summary>
	private void CatcherBallTakerProc(int part)
	{
		if (this.m_ballTaker == part)
		{
			Fielder.CatchAniStep catchAniStep = this.CatchAniProc(part, this.m_stFielder[part].cInfo.type, this.m_stFielder[part].cInfo.caPos, this.m_stFielder[part].cInfo.cbFrame - this.ball.m_frame, this.m_stFielder[part].cInfo.bSuc, this.m_stFielder[part].cInfo.cbFrame);
			if (catchAniStep == Fielder.CatchAniStep.CatchAniEnd)
			{
				this.SetJob(part, Fielder.Job.DockOut);
			}
		}
	}

	/// <summary>
	/// Trots toward where the ball will be played: the bounce point of a bounced foul-angle ball,
	/// else the normal catch point, else the ball's last computed point. It re-faces only when that
	/// target changes and stops within 8 units.
	/// </summary>
	public void BallFollowerProc(int part)
	{
		if (this.m_state == Fielder.State.Catching)
		{
			UnityEngine.Vector3 followPos = UnityEngine.Vector3.zero;
			if (this.ball.m_bBound && this.ball.m_bFoulAngle)
			{
				followPos = this.ball.m_position[this.ball.m_boundFrame];
			}
			else if (this.m_normalCatch.part != 10)
			{
				followPos = this.m_normalCatch.cbPos;
			}
			else
			{
				followPos = this.ball.m_position[this.ball.m_checkTotalFrame];
			}
			if (this.m_stFielder[part].cInfo.cbPos != followPos)
			{
				this.m_stFielder[part].cInfo.cbPos = followPos;
				this.SetTargetAngle(followPos, part);
			}
			if (Common.DistanceXZ(this.m_stFielder[part].pos, followPos) < 8f)
			{
				this.SetJob(part, Fielder.Job.None);
				return;
			}
			this.RunningProc(part, followPos, true);
		}
	}

	/// <summary>
	/// Same target as BallFollowerProc, but it walks inside 25 frames of the fence-over frame, jogs
	/// inside 70, and otherwise runs without braking.
	/// </summary>
	public void BallFollowerSlowProc(int part)
	{
		if (this.m_state == Fielder.State.Catching)
		{
			UnityEngine.Vector3 followPos = UnityEngine.Vector3.zero;
			if (this.ball.m_bBound && this.ball.m_bFoulAngle)
			{
				followPos = this.ball.m_position[this.ball.m_boundFrame];
			}
			else if (this.m_normalCatch.part != 10)
			{
				followPos = this.m_normalCatch.cbPos;
			}
			else
			{
				followPos = this.ball.m_position[this.ball.m_checkTotalFrame];
			}
			if (this.m_stFielder[part].cInfo.cbPos != followPos)
			{
				this.m_stFielder[part].cInfo.cbPos = followPos;
				this.SetTargetAngle(followPos, part);
			}
			if (Common.DistanceXZ(this.m_stFielder[part].pos, followPos) < 8f)
			{
				this.SetJob(part, Fielder.Job.None);
				return;
			}
			if (this.ball.m_fenceOverFrame - 25 < this.ball.m_frame)
            {
				this.WalkingProc(part, followPos);
				return;
			}
			if (this.ball.m_fenceOverFrame - 70 < this.ball.m_frame)
            {
				this.SlowRunningProc(part, followPos);
				return;
			}
			this.RunningProc(part, followPos, false);
		}
	}

	/// <summary>
	/// Makes the throw: the thrower gets the Thrower job, the target and a type by distance: a toss
	/// under 6, an infielder's throw under 30, else an outfielder's.
	/// </summary>
	public void SetThrowBall(UnityEngine.Vector3 startPos, UnityEngine.Vector3 targetPos, int thrower, int taker, FielderCatchingType type, float catchAngle)
	{
		// An unreachable catch frame keeps the taker's CatchAniProc in the None step until
		// SetBallTake writes the real frame at release.
		this.m_stFielder[taker].cInfo.cbFrame = 100000;
		this.m_ballTakerTemp = taker;
		this.SetJob(thrower, Fielder.Job.Thrower);
		float distance = 0f;
		distance = Common.DistanceXZ(startPos, targetPos);
		// Throws to the home cover aim at a point near home offset by 1.5% of the distance.
		// Example: a 40-unit throw targets x -0.6, z 0.6.
		if (this.m_stFielder[taker].job == Fielder.Job.Cover_Home)
		{
			targetPos.x = -distance * 0.015f;
			targetPos.z = distance * 0.015f;
		}
		this.m_stFielder[thrower].tInfo.throwTargetPos = targetPos;
		this.m_bPress = false;
		this.m_stFielder[thrower].tInfo.type = FielderThrowType.None;
		this.m_stFielder[thrower].tInfo.throwRunningAngleX = catchAngle;
		this.m_stFielder[thrower].tInfo.throwAniFrame = 0;
		if (distance < 6f)
		{
			this.m_stFielder[thrower].tInfo.type = FielderThrowType.Toss;
		}
		else if (distance < 30f)
		{
			this.m_stFielder[thrower].tInfo.type = FielderThrowType.Infielder;
		}
		else
		{
			this.m_stFielder[thrower].tInfo.type = FielderThrowType.Outfielder;
		}
	}

	public void RunnerTargetBase()
	{
	}

	/// <summary>
	/// At max outs or during a scene change there is no throw base; otherwise SetThrowBaseCalc
	/// decides.
	/// </summary>
	private void SetThrowBase()
	{
		if (GameManager.GetInstance().m_outCount >= GameManager.OUT_MAX || this.m_state == Fielder.State.SceneChange)
		{
			this.m_throwBase = 4;
		}
		else
		{
			this.RunnerTargetBase();
			this.m_throwBase = this.SetThrowBaseCalc();
		}
	}

	private int SetThrowBaseCalc()
	{
		int result = 4;
		this.m_bDoubleTry = false;
		Fielder.stCatchAniInfo catchInfo = this.CheckCatchInfo();
		if (this.m_ballWho == 7 || this.m_ballWho == 8 || this.m_ballWho == 6 || (this.m_state == Fielder.State.Catching && (catchInfo.part == 7 || catchInfo.part == 8 || catchInfo.part == 6)) || (this.m_ballWho != 10 && this.m_stFielder[this.m_ballWho].job == Fielder.Job.Relayer))
		{
			if (result == 3 && this.m_baseCoverMissCount == 0)
			{
                result = 4;
			}
		}
		// Returns the base set in throwKeyBase when it names one, else 4.
		if (this.throwKeyBase != 4)
		{
			result = this.throwKeyBase;
		}
		return result;
	}

	private int CheckOverRunThrowBase()
	{
		int num = 1000;
		int result = 4;
		if (num < 0)
		{
			result = 4;
		}
		return result;
	}

	/// <summary>
	/// Steps one catch animation. catchRemindFrame is the frames left to the catch: above the
	/// animation's lead-in it returns None; within the lead-in it sets up the pre-catch animation
	/// once and returns CatchBeforeAni; at 0 or below it performs the catch or the error. The
	/// waitFrame it sets holds FielderProc off until the follow-through is over, and the next call
	/// then returns CatchAniEnd.
	/// </summary>
	private Fielder.CatchAniStep CatchAniProc(int part, FielderCatchingType type, UnityEngine.Vector3 target, int catchRemindFrame, bool catchingFlag, int cbFrame)
	{
		Fielder.CatchAniStep catchAniStep = Fielder.CatchAniStep.None;
		int aniPreFrame = this.m_stFielder[part].fam.GetAniPreFrame(type);
		int aniAfterFrame = this.m_stFielder[part].fam.GetAniAfterFrame(type);
		if (catchRemindFrame <= aniPreFrame)
		{
			if (catchRemindFrame > 0)
			{
				// Set-up runs once, on the first frame whose current pre-catch animation differs
				// from type.
				if ((int)this.m_stFielder[part].fam.CurrentAni(FielderAniType.CatchBefore) != (int)type)
				{
					if (cbFrame > this.ball.m_checkTotalFrame)
					{
						cbFrame = this.ball.m_checkTotalFrame;
					}
					// Facing: toward the holder when there is one, toward the catch point for
					// running catches.
					if (this.m_ballWho != 10)
					{
						this.SetTargetAngle(this.m_stFielder[this.m_ballWho].pos, part);
					}
					else if (this.IsRunningCatchAni(type))
					{
						this.SetAngle(Common.Angle(this.ball.m_position[cbFrame].x - this.m_stFielder[part].pos.x, this.ball.m_position[cbFrame].z - this.m_stFielder[part].pos.z), part);
					}
					else
					{
						int prevFrame = cbFrame - 1;
						// The guard clamps cbFrame, but prevFrame was already computed from it, so
						// prevFrame can still be -1.
						if (cbFrame < 0)
						{
							cbFrame = 0;
						}
						this.SetAngle(Common.Angle(this.ball.m_position[prevFrame].x - this.ball.m_position[prevFrame + 1].x, this.ball.m_position[prevFrame].z - this.ball.m_position[prevFrame + 1].z), part);
					}
					// Clears any earlier error flag and sets the catch height before the pre-catch
					// animation blends in over 0.2.
					this.m_stFielder[part].fam.SetParameter("bCatchError", false);
					this.m_stFielder[part].fam.SetCatchPosY(this.ball.m_position[cbFrame].y);
					this.PlayAnimCatchingBefore(type, part, 0.2f);
					// Dives, slides and jump catches run the defence camera at half speed until
					// the catch frame.
					if (type == FielderCatchingType.DivingCatch || type == FielderCatchingType.SlidingCatch || type == FielderCatchingType.JumpCatch)
					{
						TimeScaleManager.SetTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA, null);
						TimeScaleManager.SetTimeScaleValue(TimeScaleManager.SCALETYPE.DEFENCECAMERA, 0.5f, null);
					}
					// Hand IK toward the ball is switched on immediately for lead-ins under 20
					// frames, otherwise exactly 20 frames before the catch; dives and slides use
					// none.
					if (this.m_stFielder[part].fam.GetAniPreFrame(type) < 20)
					{
						if (type == FielderCatchingType.HandCatch)
						{
							this.m_stFielder[part].fam.SetHandIK(true, false, this.ball.m_ballObj.gameObject.transform);
						}
						else if (type != FielderCatchingType.DivingCatch && type != FielderCatchingType.SlidingCatch)
						{
							this.m_stFielder[part].fam.SetHandIK(true, true, this.ball.m_ballObj.gameObject.transform);
						}
						this.m_stFielder[part].fam.SetLookAt(true, null);
					}
				}
				if (catchRemindFrame == 20 && this.m_stFielder[part].fam.GetAniPreFrame(type) >= 20)
				{
					if (type == FielderCatchingType.HandCatch)
					{
						this.m_stFielder[part].fam.SetHandIK(true, false, this.ball.m_ballObj.gameObject.transform);
					}
					else if (type != FielderCatchingType.DivingCatch && type != FielderCatchingType.SlidingCatch)
					{
						this.m_stFielder[part].fam.SetHandIK(true, true, this.ball.m_ballObj.gameObject.transform);
					}
					this.m_stFielder[part].fam.SetLookAt(true, null);
				}
				// Look-at is dropped once the ball is within 3 units.
				if (Common.DistanceXZ(this.ball.GetCurrPos3(), this.m_stFielder[part].pos) < 3f)
				{
					this.m_stFielder[part].fam.SetLookAt(false, null);
				}
				catchAniStep = Fielder.CatchAniStep.CatchBeforeAni;
			}
			else
			{
				// Catch frame reached: IK and slow motion end and dives and slides play their
				// sound.
				if (type == FielderCatchingType.HandCatch)
				{
					this.m_stFielder[part].fam.SetHandIK(false, false, null);
				}
				else
				{
					this.m_stFielder[part].fam.SetHandIK(false, true, null);
				}
				TimeScaleManager.EndTimeScaleType(TimeScaleManager.SCALETYPE.DEFENCECAMERA, null);
				if (type == FielderCatchingType.DivingCatch || type == FielderCatchingType.SlidingCatch)
				{
					BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "SlidingCatch", false, false, true);
				}
				if (catchingFlag)
				{
					// Success: the catch animation plays, the ball is taken if nobody holds it,
					// and the follow-through becomes the wait. A fielder already holding the ball
					// gets CatchAniEnd.
					if (this.m_ballWho != part)
					{
						this.PlayAnimCatching(type, part);
						if (this.m_ballWho == 10)
						{
							this.CatchBall(part);
						}
						catchAniStep = Fielder.CatchAniStep.Catch;
						this.m_stFielder[part].waitFrame = aniAfterFrame;
						BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "Catched", false, false, true);
						
					}
					else
					{
						catchAniStep = Fielder.CatchAniStep.CatchAniEnd;
					}
				}
				else
				{
					// On a miss, dives, jump catches and slides use fixed follow-through lengths
					// of 58, 56 and 31 frames. Example: a missed dive returns Catch until 58
					// frames past the catch frame, then CatchAniEnd.
					if (type == FielderCatchingType.DivingCatch)
					{
						aniAfterFrame = 58;
					}
					else if (type == FielderCatchingType.JumpCatch)
					{
						aniAfterFrame = 56;
					}
					else if (type == FielderCatchingType.SlidingCatch)
					{
						aniAfterFrame = 31;
					}
					if (catchRemindFrame <= -aniAfterFrame)
					{
						catchAniStep = Fielder.CatchAniStep.CatchAniEnd;
					}
					else
					{
						this.PlayAnimCatchingError(type, part);
						catchAniStep = Fielder.CatchAniStep.Catch;
						this.m_stFielder[part].waitFrame = aniAfterFrame;
					}
				}
				// Only on the catch frame is the body turned for the coming throw.
				if (catchAniStep == Fielder.CatchAniStep.Catch)
				{
					this.SetCatchToThrowAngle(part, type);
				}
			}
		}
		return catchAniStep;
	}

	/// <summary>
	/// After a hand or untyped catch the fielder turns toward home plate at the origin (the
	/// difference is mirrored for left-handed throwers): a positive difference is applied, one
	/// below -120° becomes a 180° turn, anything else none. Other catch types apply no turn.
	/// </summary>
	private void SetCatchToThrowAngle(int part, FielderCatchingType type)
	{
		if (type == FielderCatchingType.None || type == FielderCatchingType.HandCatch)
		{
			bool flag = false;
			flag = true;
			if (flag)
			{
				UnityEngine.Vector3 homePos = UnityEngine.Vector3.zero;
				float angleDiff = Common.DiffAngle(this.m_stFielder[part].angle, Common.Angle(homePos.x - this.m_stFielder[part].pos.x, homePos.z - this.m_stFielder[part].pos.z));
				if (this.m_stFielder[part].fam.m_bThrowLeftHand)
				{
					angleDiff *= -1f;
				}
				if (angleDiff > 0f)
				{
					this.SetCatchToThrowAngleDiff(angleDiff, part);
					return;
				}
				if (angleDiff < -120f)
				{
					this.SetCatchToThrowAngleDiff(180f, part);
					return;
				}
				this.SetCatchToThrowAngleDiff(0f, part);
				return;
			}
		}
		else
		{
			this.SetCatchToThrowAngleDiff(0f, part);
		}
	}

	/// <summary>
	/// Applies the turn to the logical angle and tells the animation manager the same offset.
	/// </summary>
	private void SetCatchToThrowAngleDiff(float f, int part)
	{
		this.m_stFielder[part].angle += f;
		this.m_stFielder[part].fam.SetCatchToThrowAngleDiff(f);
	}

	private void AddOut(int runnerIdx, bool kFlag = false, bool threeBuntFlag = false)
	{
		PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_OUT);
	}

	/// <summary>
	/// Ends the play as a foul with a 20-frame scene change and clears all jobs. A bunt foul with
	/// two strikes is strike three and an out; otherwise a foul is counted.
	/// </summary>
	private void SetFoul()
	{
		this.m_bFoul = true;
		this.SetSceneChange(Fielder.SceneChangeType.Foul, 20);
		this.SetAllNoneJob();
		if (GameManager.GetInstance().m_strikeCount == 2 && this.m_bBunt)
		{
			GameManager.GetInstance().m_strikeCount = 3;
			PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_OUT);
		}
		else
		{
			GameManager.GetInstance().AddFoul();
			PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_FOUL);
		}
	}

	/// <summary>
	/// Creates the fielder's model on the first call only (the catcher gets the catcher model),
	/// adds and caches its animation manager under the defence manager, and on every call sets the
	/// defensive position and speed.
	/// </summary>
	public void SetFielderPrefab(int part)
	{
		if (this.m_stFielder[part].fielderPrefab == null)
		{
			UnityEngine.GameObject original = null;
			if (part == 1)
			{
				original = PlayerSettingManager.CreatePlayer(PlayerSettingManager.PLAYERTYPE.CATCHER, 1, DefenceManager.GetInstance().transform);
			}
			else if (part == 0)
			{
				original = PlayerSettingManager.CreatePlayer(PlayerSettingManager.PLAYERTYPE.DEFENCE, 1, DefenceManager.GetInstance().transform);
			}
			else
            {
				original = PlayerSettingManager.CreatePlayer(PlayerSettingManager.PLAYERTYPE.DEFENCE, 1, DefenceManager.GetInstance().transform);
			}
			original.AddComponent<FielderAniManager>();
			this.m_stFielder[part].fielderPrefab = original.transform;
			this.m_stFielder[part].fielderPrefab.parent = DefenceManager.GetInstance().transform;
			this.m_stFielder[part].fam = this.m_stFielder[part].fielderPrefab.GetComponent<FielderAniManager>();
		}
		this.m_stFielder[part].fam.m_defPos = (GEnum.DEFENCEPOSION)part;
		this.SetFielderSpeed(part);
	}

	/// <summary>
	/// Resets the first baseman, second baseman and shortstop to their starts, pushes every fielder
	/// except pitcher and catcher to the model facing the origin, turns the pitcher to 180°, and
	/// clears all jobs.
	/// </summary>
	public void InitFielderPos()
	{
		this.InitFielderPos(2, true);
		this.InitFielderPos(4, true);
		this.InitFielderPos(5, true);
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			if (i == 0)
			{
				this.SetAngle(180f, i);
			}
			else if (i != 1)
			{
				this.SetFielderPos(i);
				this.SetTargetAngle(UnityEngine.Vector3.zero, i);
			}
			this.SetJob(i, Fielder.Job.None);
		}
	}

	public void SetHittingFielderPos()
	{
		int part = -1;
		int part2 = -1;
		if (GameManager.GetInstance().GetNowHitterPosition() == GEnum.HITTERPOSITION.LEFT)
		{
			part = 5;
		}
		else
		{
			part = 4;
		}
	}

	/// <summary>
	/// Plays a randomly varied warm-up for everyone except pitcher and catcher.
	/// </summary>
	public void SetWarmingUp()
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			if (i != 0 && i != 1)
			{
				this.m_stFielder[i].fam.PlayAnim(FielderAniType.WarmUp, Common.Rand(0, 5), 0f);
			}
		}
	}

	/// <summary>
	/// Sets the pitching flag on every fielder from index 2 up.
	/// </summary>
	public void FielderReady()
    {
		for (int i = 2; i < FIELDER_NUM; i++)
		{
			this.m_stFielder[i].fam.SetParameter("bPitching", true);
		}
	}

	/// <summary>
	/// Computes a fielder's start from the formation table: each formation takes 18 entries (nine
	/// angle/distance pairs), outfielders in the normal formation shift 2° by the hitter's side,
	/// and outfield distances are stored as 120 (center) or 110 (corners) minus the value. The
	/// start is the polar point (cos, sin)·distance.
	/// </summary>
	public void InitFielderPos(int part, bool bToota = true)
	{
		int formationOffset = (int)GameManager.GetInstance().m_defenceFormation[(int)GameManager.GetInstance().GetHomeAwayDefence()] * 18;
		int angle = this.init_pos[2 * part + formationOffset];
		int distance = this.init_pos[2 * part + 1 + formationOffset];
		if (part == 7 || part == 6 || part == 8)
		{
			if (GameManager.GetInstance().m_defenceFormation[(int)GameManager.GetInstance().GetHomeAwayDefence()] == GEnum.DEFENCEFORMATION.NORMAL)
			{
				if (GameManager.GetInstance().GetNowHitterPosition() == GEnum.HITTERPOSITION.LEFT)
				{
					angle -= 2;
				}
				else
				{
					angle += 2;
				}
			}
			if (part == 7)
			{
				distance = 120 - distance;
			}
			else
			{
				distance = 110 - distance;
			}
		}
		this.m_stFielder[part].startPos.x = Common.Cos(angle) * distance;
		this.m_stFielder[part].startPos.y = 0f;
		this.m_stFielder[part].startPos.z = Common.Sin(angle) * distance;
		this.m_stFielder[part].pos = this.m_stFielder[part].startPos;
    }

	public void InitPos()
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			this.InitFielderPos(i, true);
		}
	}

	/// <summary>
	/// Gives the ball to the fielder: stops the ball's flight flag, records the current frame, aims
	/// the camera at him, and parents the ball to his throwing hand after a hand catch or to the
	/// glove otherwise.
	/// </summary>
	public void CatchBall(int part)
	{
		this.ball.m_bBallCreate = false;
		this.ball.m_frameTotal = this.m_frame;
		this.m_ballWho = part;
		DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(this.m_stFielder[part].fielderPrefab, UnityEngine.Vector3.up, -1f);
		if (this.m_stFielder[part].fam.CurrentAni(FielderAniType.Catch) == (float)FielderCatchingType.HandCatch)
		{
			this.PositionThrowHandBall(part);
		}
		else
		{
			this.PositionGloveBall(part);
		}
	}

	/// <summary>
	/// Parents the ball to the throwing hand at a fixed local offset and hides its trail and
	/// shadow.
	/// </summary>
	public void PositionThrowHandBall(int part)
	{
		this.ball.SetParent(this.m_stFielder[part].fam.GetThrowHandTransform());
		this.ball.SetLocalPos(new UnityEngine.Vector3(-0.081f, 0.111f, 0.015f));
		this.ball.SetBallTrail(false);
		this.ball.SetShadow(false);
	}

	/// <summary>
	/// Same for the glove.
	/// </summary>
	private void PositionGloveBall(int part)
	{
		this.ball.SetParent(this.m_stFielder[part].fam.GetCatchGloveTransform());
		this.ball.SetLocalPos(new UnityEngine.Vector3(-0.124f, 0.165f, -0.018f));
		this.ball.SetBallTrail(false);
		this.ball.SetShadow(false);
	}

	/// <summary>
	/// Reaction delays at the pitch: after a bunt everyone starts at once except pitcher and
	/// catcher (20 frames); otherwise they come from the game manager, with steals letting catcher
	/// and corner infielders react at once (pitcher 10) and pickoffs letting everyone react at
	/// once.
	/// </summary>
	private void SetInitCatcherWaitingFrame()
	{
		if (this.m_bBunt)
		{
			for (int i = 0; i < FIELDER_NUM; i++)
			{
				this.m_stFielder[i].waitFrame = 0;
			}
			this.m_stFielder[0].waitFrame = 20;
			this.m_stFielder[1].waitFrame = 20;
		}
		else
		{
			for (int j = 0; j < FIELDER_NUM; j++)
			{
				this.m_stFielder[j].waitFrame = GameManager.GetInstance().GetFielderWaitFrame(j);
			}
			if (DefenceManager.GetInstance().m_status == DefenceManager.Status.Steal)
			{
				this.m_stFielder[0].waitFrame = 10;
				this.m_stFielder[1].waitFrame = 0;
				this.m_stFielder[2].waitFrame = 0;
				this.m_stFielder[3].waitFrame = 0;
			}
			else if (DefenceManager.GetInstance().m_status == DefenceManager.Status.PickOff)
			{
				for (int k = 0; k < FIELDER_NUM; k++)
				{
					this.m_stFielder[k].waitFrame = 0;
				}
			}
		}
	}

	/// <summary>
	/// Turns the fielder toward a point. Standing on the point is skipped because the direction
	/// would be undefined.
	/// </summary>
	public void SetTargetAngle(UnityEngine.Vector3 target, int part)
	{
		if (target != this.m_stFielder[part].pos)
		{
			this.SetAngle(Common.Angle(target.x - this.m_stFielder[part].pos.x, target.z - this.m_stFielder[part].pos.z), part);
		}
	}

	/// <summary>
	/// Frames for the holder to get the ball to base b: throw lead-in (outfielder style from 60
	/// units) plus flight.
	/// </summary>
	private int CheckBaseFrameCatchAfter(int b)
	{
		float distance = Common.DistanceXZ(this.m_stFielder[this.m_ballWho].pos, this.FielderBasePos(b));
		int frames = 0;
		if (distance >= 60f)
		{
			frames += this.CalcThrowAniBeforeFrame(FielderThrowType.Outfielder, this.m_ballWho) + this.GetBallFrame(distance, this.m_ballWho, -1);
		}
		else
		{
			frames += this.CalcThrowAniBeforeFrame(FielderThrowType.Infielder, this.m_ballWho) + this.GetBallFrame(distance, this.m_ballWho, -1);
		}
        return frames;
	}

	/// <summary>
	/// Frames for the ball to reach base b before it is caught: frames to the catch, catch
	/// follow-through, throw lead-in and flight, with 10 more for outfield catches after the fence
	/// hit. Balls over the fence return 500. Example: 30 + 10 + 12 + 25 = 77.
	/// </summary>
	private int CheckBaseFrameCatchBefore(int b)
	{
		Fielder.stCatchAniInfo catchInfo = this.CheckCatchInfo();
		int frames = 0;
		if (this.ball.m_ballCheckResult == Ball.FENCERELSULT.HomeRun || this.ball.m_ballCheckResult == Ball.FENCERELSULT.GroundRuleDouble || this.ball.m_ballCheckResult == Ball.FENCERELSULT.FoulOver)
		{
			return 500;
		}
		frames = catchInfo.cbFrame - this.ball.m_frame;
		frames += this.CalcCatchAniAfterFrame(catchInfo.type, catchInfo.part);
		float distance = Common.DistanceXZ(catchInfo.cbPos, this.FielderBasePos(b));
		if (distance > 60f)
		{
			frames += this.CalcThrowAniBeforeFrame(FielderThrowType.Outfielder, catchInfo.part) + this.GetBallFrame(distance, catchInfo.part, -1);
		}
		else
		{
			frames += this.CalcThrowAniBeforeFrame(FielderThrowType.Infielder, catchInfo.part) + this.GetBallFrame(distance, catchInfo.part, -1);
		}
		if (catchInfo.part == 7 || catchInfo.part == 6 || catchInfo.part == 8)
		{
			if (catchInfo.cbFrame > this.ball.m_fenceHitFrame)
			{
				frames += 10;
			}
		}
		return frames;
	}

	/// <summary>
	/// Fills m_baseArriveFrame for all four bases, using the before-catch estimate while nobody
	/// holds the ball.
	/// </summary>
	private void SetCheckBaseFrame()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.m_ballWho == 10)
			{
				this.m_baseArriveFrame[i] = (short)this.CheckBaseFrameCatchBefore(i);
			}
			else
			{
				this.m_baseArriveFrame[i] = (short)this.CheckBaseFrameCatchAfter(i);
			}
		}
	}

	private int CalcCatchAniAfterFrame(FielderCatchingType type, int part)
	{
		return this.m_stFielder[part].fam.GetAniAfterFrame(type);
	}

	private int CalcThrowAniBeforeFrame(FielderThrowType type, int part)
	{
		return this.m_stFielder[part].fam.GetAniPreFrame(type);
	}

	/// <summary>
	/// Stores the logical angle and sets the model's yaw to 90 minus it. Example: 90 (toward +z)
	/// gives yaw 0, and 0 (toward +x) gives yaw 90.
	/// </summary>
	public void SetAngle(float angle, int part)
	{
		this.m_stFielder[part].angle = angle;
		angle -= 90f;
		angle *= -1f;
		if (this.m_stFielder[part].fielderPrefab)
		{
			this.m_stFielder[part].fielderPrefab.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0f, angle, 0f));
		}
	}

	/// <summary>
	/// True when a slot whose fielder still has the matching job is a successful catch on or before
	/// the bounce.
	/// </summary>
	public bool IsFlyOut()
	{
		bool result = false;
		if (this.m_normalCatch.part != 10 && this.m_stFielder[this.m_normalCatch.part].job == Fielder.Job.NormalCatcher && this.m_normalCatch.cbFrame <= this.ball.m_boundFrame && this.m_normalCatch.bSuc)
		{
			return true;
		}
		if (this.m_dynamicCatch.part != 10 && this.m_stFielder[this.m_dynamicCatch.part].job == Fielder.Job.DynamicCatcher && this.m_dynamicCatch.cbFrame <= this.ball.m_boundFrame && this.m_dynamicCatch.bSuc)
		{
			return true;
		}
		if (this.m_divingCatch.part != 10 && this.m_stFielder[this.m_divingCatch.part].job == Fielder.Job.DivingCatcher && this.m_divingCatch.cbFrame <= this.ball.m_boundFrame && this.m_divingCatch.bSuc)
		{
			return true;
		}
		if (this.m_slidingCatch.part != 10 && this.m_stFielder[this.m_slidingCatch.part].job == Fielder.Job.SlidingCatcher && this.m_slidingCatch.cbFrame <= this.ball.m_boundFrame && this.m_slidingCatch.bSuc)
		{
			return true;
		}
		return result;
	}

	private void SetTagTargetPos(int part, int b)
	{
	}

	private void SetTagType(int tager)
	{
		float tagDistance = Common.DistanceXZ(this.m_stFielder[tager].pos, this.m_tagPos);
	}

	/// <summary>
	/// Sends a missed ball on a new path. A draw from 0 to half the ball speed below 10 (or the
	/// fielder within 1.5 in x of the ball), except on dives, deflects it: a random spread, and for
	/// a missed throw a faster random speed and lift; for a missed batted ball a slow roll. A
	/// missed throw without deflection keeps its last direction and speed. The camera then follows
	/// the ball.
	/// </summary>
	private void CreateCatchMissBall(Fielder.stCatchAniInfo info, bool baseCover)
	{
        if ((DefenceManager.GetRandomValue(0, (int)this.ball.m_velocity[this.ball.m_frame] / 2) < 10 || UnityEngine.Mathf.Abs(this.m_stFielder[info.part].pos.x - this.ball.GetCurrPosX()) < 1.5f) && info.type != FielderCatchingType.DivingCatch)
        {
			// Spread of ±15° around the ball's launch direction; an untyped catch uses ±30° for a
			// cover or 0–180° otherwise.
			int angleOffset = DefenceManager.GetRandomValue(0, 30) - 15;
			float velocity = 0f;
			float startAngle = 1f;
			if (info.type == FielderCatchingType.None)
			{
				if (baseCover)
				{
					angleOffset = DefenceManager.GetRandomValue(-30, 30);
				}
				else
				{
					angleOffset = DefenceManager.GetRandomValue(0, 180);
				}
			}
			if (this.m_state != Fielder.State.Catching)
			{
				// Example: speed 30 with a draw of 2 gives 6; results are floored at 5.
				velocity = this.ball.m_velocity[this.ball.m_frame] * DefenceManager.GetRandomValue(1, 6) * 0.1f;
				if (velocity < 5f)
				{
					velocity = 5f;
				}
				startAngle = DefenceManager.GetRandomValue(0, 10);
			}
			else
			{
				// A batted ball already past its catch frame rolls on at 20% of its speed, capped
				// at 10; earlier it drops at 3.5. The fielder loses 5 frames.
				velocity = 0f;
				if (this.ball.m_frame > info.cbFrame)
				{
					velocity = this.ball.m_velocity[this.ball.m_frame] * 0.2f;
				}
				else
				{
					velocity = 3.5f;
				}
				if (velocity > 10f)
				{
					velocity = 10f;
				}
				this.m_stFielder[info.part].waitFrame += 5;
			}
			this.missBallModifyFlag = true;
			this.ball.SetBall(this.ball.m_startAngleX + angleOffset, startAngle, velocity, this.ball.m_position[this.ball.m_frame], false, false, true);
			this.ball.CreateBall(0,0);
		}
		else if (this.m_state != Fielder.State.Catching)
		{

			// Reads the last frame step, so the ball must have advanced at least one frame.
			float stepDistance = Common.DistanceXZ(this.ball.m_position[this.ball.m_frame], this.ball.m_position[this.ball.m_frame - 1]);
			float startAngleY = Common.Angle(stepDistance, this.ball.m_position[this.ball.m_frame].y - this.ball.m_position[this.ball.m_frame - 1].y);
			float startAngleX = Common.Angle(this.ball.m_position[this.ball.m_frame].x - this.ball.m_position[this.ball.m_frame - 1].x, this.ball.m_position[this.ball.m_frame].z - this.ball.m_position[this.ball.m_frame - 1].z);
			this.missBallModifyFlag = true;
			this.ball.SetBall(startAngleX, startAngleY, this.ball.m_velocity[this.ball.m_frame], this.ball.m_position[this.ball.m_frame], false, false, true);
			this.ball.CreateBall(0,0);
			this.m_stFielder[info.part].waitFrame += 5;
		}
		else
		{
			// No new path: the flag stays false so CatcherCatchProc may keep a nearby catcher's
			// plan.
			this.missBallModifyFlag = false;
		}
		DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget(PlayManager.GetInstance().m_defenceMgr.m_hittingBall.m_ballObj.transform, UnityEngine.Vector3.zero, -1f);
	}

    /// <summary>
    /// Takes the throw angle from the defending team's table; the distance does not change it.
    /// </summary>
    public int GetThrowBallAngleY(float dis, int part)
    {
		return GameManager.GetInstance().GetThrowAngleY(GameManager.GetInstance().GetDefenceTeam(), 0, part);
    }

    /// <summary>
    /// Flight frames for a throw of dis: solve the launch speed for the angle, then the frames. ay
    /// -1 means the table angle; part 10 returns 10000.
    /// </summary>
    public int GetBallFrame(float dis, int part, int ay = -1)
    {
        if (part != 10)
        {
			float angleY = (ay == -1) ? this.GetThrowBallAngleY(dis, part) : ay;
			float v = Common.GetArcV0(dis, angleY, Ball.GRAVITY);
			return Common.GetFrame(v, angleY, dis);
		}
		return 10000;
    }

    public int GetBallFrame(UnityEngine.Vector3 stPos, UnityEngine.Vector3 endPos, int part)
	{
		float dis = Common.DistanceXZ(stPos, endPos);
		int angleY = this.GetThrowBallAngleY(dis, part);
		float v = Common.GetArcV0(dis, angleY, Ball.GRAVITY);
		return Common.GetFrame(v, angleY, dis);
	}

	/// <summary>
	/// Scans the batted ball's path from the bounce frame for where it passes ballTakePos within 1
	/// unit, forward when the bounce point is nearer the thrower than the take point and backward
	/// otherwise. It returns the last computed frame when nothing matches.
	/// </summary>
	public int GetBallFrameDetail(UnityEngine.Vector3 throwingPos, UnityEngine.Vector3 ballTakePos)
	{
		float boundDis = Common.DistanceXZ(throwingPos, this.ball.m_position[this.ball.m_boundFrame]);
		float takeDis = Common.DistanceXZ(throwingPos, ballTakePos);
		float throwAngle = Common.Angle(ballTakePos.x - throwingPos.x, ballTakePos.z - throwingPos.z);
		int takeFrame = this.ball.m_checkTotalFrame;
		bool crossed = false;
		if (boundDis < takeDis)
		{
			for (int i = this.ball.m_boundFrame; i < this.ball.m_checkTotalFrame; i++)
			{
				if (UnityEngine.Mathf.Abs(throwAngle) >= 45f && UnityEngine.Mathf.Abs(throwAngle) < 135f)
				{
					if (throwingPos.y <= ballTakePos.y)
					{
						if (this.ball.m_position[i].y >= ballTakePos.y - 1f)
						{
							crossed = true;
						}
					}
					else if (this.ball.m_position[i].y <= ballTakePos.y + 1f)
					{
						crossed = true;
					}
				}
				else if (throwingPos.x < ballTakePos.x)
				{
					if (this.ball.m_position[i].x >= ballTakePos.x - 1f)
					{
						crossed = true;
					}
				}
				else if (this.ball.m_position[i].x <= ballTakePos.x + 1f)
				{
					crossed = true;
				}
				if (crossed)
				{
					takeFrame = i;
					break;
				}
			}
		}
		else
		{
			for (int j = this.ball.m_boundFrame; j >= 0; j--)
			{
				if (UnityEngine.Mathf.Abs(throwAngle) >= 45f && UnityEngine.Mathf.Abs(throwAngle) < 135f)
				{
					if (throwingPos.y <= ballTakePos.y)
					{
						if (this.ball.m_position[j].y <= ballTakePos.y - 1f)
						{
							crossed = true;
						}
					}
					else if (this.ball.m_position[j].y >= ballTakePos.y + 1f)
					{
						crossed = true;
					}
				}
				else if (throwingPos.x < ballTakePos.x)
				{
					if (this.ball.m_position[j].x <= ballTakePos.x - 1f)
					{
						crossed = true;
					}
				}
				else if (this.ball.m_position[j].x >= ballTakePos.x + 1f)
				{
					crossed = true;
				}
				if (crossed)
				{
					takeFrame = j;
					break;
				}
			}
		}
		return takeFrame;
	}

	/// <summary>
	/// Starts a tag: the reverse tag angle is brought into -180..180 (tag angle 30 gives -150). The
	/// fielder keeps his facing if within 90° of it, otherwise he turns to 90° off it. The side
	/// animation is mirrored for left-handed throwers.
	/// </summary>
	public void SetTagAni(int bAngle, int coverBase, int part)
	{
		int nowAngle = (int)this.m_stFielder[part].angle;
		int reverseTagAngle = (this.m_tagAngle + 180) % 360;
		if (reverseTagAngle > 180)
		{
			reverseTagAngle -= 360;
		}
		float angleDiff = Common.DiffAngle(nowAngle, reverseTagAngle);
		FielderAniTagType type;
		if (angleDiff > 0f)
		{
			if (this.m_stFielder[part].fam.m_bThrowLeftHand)
			{
				type = FielderAniTagType.TagLeft;
			}
			else
			{
				type = FielderAniTagType.TagRight;
			}
		}
		else if (this.m_stFielder[part].fam.m_bThrowLeftHand)
		{
			type = FielderAniTagType.TagRight;
		}
		else
		{
			type = FielderAniTagType.TagLeft;
		}
		if (UnityEngine.Mathf.Abs(angleDiff) <= 90f)
		{
			this.m_tagAngle = (short)nowAngle;
        }
        else if (angleDiff > 0f)
        {
			this.m_tagAngle = (short)(reverseTagAngle - 90);
		}
        else if (angleDiff < 0f)
        {
			this.m_tagAngle = (short)(reverseTagAngle + 90);
        }
		this.SetAngle(this.m_tagAngle, part);
		this.PlayAnimTag(type, part);
	}

	/// <summary>
	/// Reads speed from the defending team's table with index 0, so every fielder gets the same
	/// value from this call.
	/// </summary>
	private void SetFielderSpeed(int fielderNum)
	{
		this.m_stFielder[fielderNum].speed = GameManager.GetInstance().GetFielderSpeed(GameManager.GetInstance().GetDefenceTeam(), 0);
	}

	private float GetFielderSpeed(int fielderNum)
	{
		return this.m_stFielder[fielderNum].speed;
    }

	/// <summary>
	/// Distance run in the given frames at full speed; negative frames give a negative distance.
	/// </summary>
	private float GetDistanceRun(int frame, int fielderNum)
	{
		return frame * this.GetFielderSpeed(fielderNum);
	}

	/// <summary>
	/// The catch plan in force. While a fielder holds the ball or a throw is pending, the stored
	/// real catch is returned; otherwise the earliest slot still in the future, with ties going to
	/// the earlier slot in the order normal, dynamic, sliding, diving. With none in the future, the
	/// previous value is kept.
	/// </summary>
	public Fielder.stCatchAniInfo CheckCatchInfo()
	{
		if (this.m_state == Fielder.State.Throwing || this.m_tempState == Fielder.State.Throwing || this.m_ballWho != 10)
		{
			return this.m_realCatchInfo;
		}
		int earliestFrame = 100000;
		if (this.m_normalCatch.part != 10 && this.m_normalCatch.cbFrame < earliestFrame && this.ball.m_frame < this.m_normalCatch.cbFrame)
		{
			earliestFrame = this.m_normalCatch.cbFrame;
			this.m_realCatchInfo = this.m_normalCatch;
		}
		if (this.m_dynamicCatch.part != 10 && this.m_dynamicCatch.cbFrame < earliestFrame && this.ball.m_frame < this.m_dynamicCatch.cbFrame)
		{
			earliestFrame = this.m_dynamicCatch.cbFrame;
			this.m_realCatchInfo = this.m_dynamicCatch;
		}
		if (this.m_slidingCatch.part != 10 && this.m_slidingCatch.cbFrame < earliestFrame && this.ball.m_frame < this.m_slidingCatch.cbFrame)
		{
			earliestFrame = this.m_slidingCatch.cbFrame;
			this.m_realCatchInfo = this.m_slidingCatch;
		}
		if (this.m_divingCatch.part != 10 && this.m_divingCatch.cbFrame < earliestFrame && this.ball.m_frame < this.m_divingCatch.cbFrame)
		{
			earliestFrame = this.m_divingCatch.cbFrame;
			this.m_realCatchInfo = this.m_divingCatch;
		}
		return this.m_realCatchInfo;
	}

	public void SetFielderPos(int part)
	{
		if (this.m_stFielder[part].fielderPrefab)
		{
			// Keeps the fielder 0.05 above the ground under him.
			this.m_stFielder[part].pos.y = BallPark.GetBottomHeight(this.m_stFielder[part].pos) + 0.05f;
			// When the animation does not drive movement, the model jumps to pos at normal speed;
			// in slow motion only prePos is recorded and UpdateFielderPos moves the model.
			if (!this.m_stFielder[part].fam.IsAutoMoveCurrnetAni())
			{
				this.m_stFielder[part].prePos = this.m_stFielder[part].fielderPrefab.position;
				if (UnityEngine.Time.timeScale >= 1f)
				{
					this.m_stFielder[part].fielderPrefab.position = this.m_stFielder[part].pos;
					return;
				}
			}
			else
			{
				// Root motion drives the model, so the logical position follows it.
				this.m_stFielder[part].prePos = this.m_stFielder[part].fielderPrefab.position;
				this.m_stFielder[part].pos = this.m_stFielder[part].prePos;
			}
		}
	}

	/// <summary>
	/// First fielder with the given job, or 10.
	/// </summary>
	private int GetPartJob(Fielder.Job job)
	{
		for (int i = 0; i < FIELDER_NUM; i++)
		{
			if (this.m_stFielder[i].job == job)
			{
				return i;
			}
		}
		return 10;
	}

	private void MovingProc(int part, UnityEngine.Vector3 target, float speed)
	{
		this.m_stFielder[part].pos = Common.GetMoveTargetFrame(this.m_stFielder[part].pos, target, speed);
	}

	/// <summary>
	/// Decelerates a runner: the run parameter falls 0.5 per frame and the fielder moves forward by
	/// speed × parameter / 15. Example: from 15 it takes 30 frames to stop, at half speed when the
	/// parameter is 7.5. A fielder not running stands at once.
	/// </summary>
	private RunStep BreakingProc(int part)
	{
		RunStep result = RunStep.None;
		if (this.m_stFielder[part].fam.CurrentAniType() == FielderAniType.Run)
		{
			float runSpeed = this.m_stFielder[part].fam.CurrentAni(FielderAniType.Run);
			runSpeed -= 0.5f;
			this.PlayAnimRun(runSpeed, part);
			float step = this.GetFielderSpeed(part) * (runSpeed / 15f);
			UnityEngine.Vector3 pos = this.m_stFielder[part].pos;
			pos.x += Common.Cos(this.m_stFielder[part].angle) * step;
			pos.z += Common.Sin(this.m_stFielder[part].angle) * step;
			this.m_stFielder[part].pos = pos;
			result = RunStep.Breaking;
			if (runSpeed <= 0f)
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
				result = RunStep.StandPlay;
			}
		}
		else
		{
			this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			result = RunStep.StandPlay;
		}
		return result;
	}

	/// <summary>
	/// Slows the run parameter near the target (0.2 per frame within 3, 0.1 within 2, none within
	/// 1) while stepping toward it, and stands once within 0.05.
	/// </summary>
	private RunStep BreakingProc(int part, UnityEngine.Vector3 target)
	{
		RunStep result = RunStep.None;
		if (this.m_stFielder[part].fam.CurrentAniType() == FielderAniType.Run)
		{
			float distance = Common.DistanceXZ(target, this.m_stFielder[part].pos);
			float runSpeed = this.m_stFielder[part].fam.CurrentAni(FielderAniType.Run);
			if (distance < 1f)
			{
			}
			else if (distance < 2f)
			{
				runSpeed -= 0.1f;
			}
			else if (distance < 3f)
			{
				runSpeed -= 0.2f;
			}
			this.PlayAnimRun(runSpeed, part);
			float speed = this.GetFielderSpeed(part) * (runSpeed / 15f);
			this.MovingProc(part, target, speed);
			result = RunStep.Breaking;
			if (distance < 0.05f)
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
				result = RunStep.StandPlay;
			}
		}
		else
		{
			this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			result = RunStep.StandPlay;
		}
		return result;
	}

	/// <summary>
	/// Walks 0.05 per frame toward the target and stands within 0.1.
	/// </summary>
	private RunStep WalkingProc(int part, UnityEngine.Vector3 target)
	{
		float distance = Common.DistanceXZ(this.m_stFielder[part].pos, target);
		RunStep result = RunStep.Standing;
		if (distance <= 0.1f)
		{
			result = RunStep.StandPlay;
			this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
		}
		else
		{
			this.m_stFielder[part].pos = Common.GetMoveTargetFrame(this.m_stFielder[part].pos, target, 0.05f);
			this.PlayAnimWalk(1f, part);
			this.SetTargetAngle(target, part);
			result = RunStep.Walking;
		}
		return result;
	}

	/// <summary>
	/// Jogs 0.1 per frame with the run parameter at 0, and stands within 0.1.
	/// </summary>
	private RunStep SlowRunningProc(int part, UnityEngine.Vector3 target)
	{
		float distance = Common.DistanceXZ(this.m_stFielder[part].pos, target);
		RunStep result = RunStep.Standing;
		if (distance <= 0.1f)
		{
			result = RunStep.StandPlay;
			this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
		}
		else
		{
			this.m_stFielder[part].pos = Common.GetMoveTargetFrame(this.m_stFielder[part].pos, target, 0.1f);
			this.PlayAnimRun(0f, part);
			this.SetTargetAngle(target, part);
			result = RunStep.Running;
		}
		return result;
	}

	/// <summary>
	/// Side-steps 0.06 per frame toward the target while facing the ball, and stands only on the
	/// exact point.
	/// </summary>
	private RunStep SideStepProc(int part, UnityEngine.Vector3 target)
	{
		RunStep result;
		int nowAngle = (int)this.m_stFielder[part].angle;
		int targetAngle = (int)Common.Angle(target.x - this.m_stFielder[part].pos.x, target.z - this.m_stFielder[part].pos.z);
		float angleDiff = Common.DiffAngle(nowAngle, targetAngle);
		if (this.m_stFielder[part].pos.x == target.x && this.m_stFielder[part].pos.z == target.z)
		{
			result = RunStep.Standing;
			this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
		}
		else
		{
			result = RunStep.Walking;
			this.SetAngleBall(part);
			if (angleDiff > 0f)
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			}
			else
			{
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			}
			this.m_stFielder[part].pos = Common.GetMoveTargetFrame(this.m_stFielder[part].pos, target, 0.06f);
		}
		return result;
	}

	private RunStep RunningProc(int part, UnityEngine.Vector3 target, bool breakingFlag)
	{
		return this.RunningProc(part, target, this.GetFielderSpeed(part), breakingFlag);
	}

	/// <summary>
	/// Moves toward the target at the given speed. The facing is updated only when not already
	/// running. With braking, a run of 10 or more frames that is within 3 units hands over to the
	/// slowing BreakingProc, while a shorter run keeps full speed; both modes stand within 0.1.
	/// runningFrame counts calls since SetJob.
	/// </summary>
	private RunStep RunningProc(int part, UnityEngine.Vector3 target, float speed, bool breakingFlag)
	{
		float distance = Common.DistanceXZ(this.m_stFielder[part].pos, target);
		RunStep result = RunStep.Standing;
		if (breakingFlag)
		{
			if (distance <= 0.1f)
			{
				result = RunStep.StandPlay;
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			}
			else
			{
				if (this.m_stFielder[part].fam.CurrentAniType() != FielderAniType.Run)
				{
					this.SetTargetAngle(target, part);
				}
				if (distance < 3f)
				{
					if (this.m_stFielder[part].runningFrame < 10)
					{
						result = RunStep.Running;
						this.PlayAnimRun(15f, part);
						this.m_stFielder[part].pos = Common.GetMoveTargetFrame(this.m_stFielder[part].pos, target, speed);
					}
					else
					{
						result = this.BreakingProc(part, target);
					}
				}
				else
				{
					result = RunStep.Running;
					this.PlayAnimRun(15f, part);
					this.m_stFielder[part].pos = Common.GetMoveTargetFrame(this.m_stFielder[part].pos, target, speed);
				}
			}
		}
		else
		{
			if (this.m_stFielder[part].fam.CurrentAniType() != FielderAniType.Run)
			{
				this.SetTargetAngle(target, part);
			}
			if (distance <= 0.1f)
			{
				result = RunStep.StandPlay;
				this.PlayAnimIdle(FielderIdleType.Stand, part, 0f);
			}
			else
			{
				result = RunStep.Running;
				this.PlayAnimRun(15f, part);
				this.m_stFielder[part].pos = Common.GetMoveTargetFrame(this.m_stFielder[part].pos, target, speed);
			}
		}
		this.m_stFielder[part].runningFrame++;
		return result;
	}

	/// <summary>
	/// Faces the ball holder when there is one, else the ball.
	/// </summary>
	private void SetAngleBall(int part)
	{
		if (this.m_ballWho != 10)
		{
			this.SetTargetAngle(this.m_stFielder[this.m_ballWho].pos, part);
			return;
		}
		this.SetTargetAngle(this.ball.GetCurrPos3(), part);
	}

	/// <summary>
	/// Base b's cover, or the nearest fielder other than the normal catcher when nobody has that
	/// cover job; unlike SetBaseCoverJob2 it assigns nothing.
	/// </summary>
	public int GetBaseCover2(int b)
	{
		int cover = this.GetBaseCover(b);
		if (b != 4 && cover == 10)
		{
			float nearestDis = 10000f;
			for (int i = 0; i < FIELDER_NUM; i++)
			{
				if (this.m_stFielder[i].job != Fielder.Job.NormalCatcher)
				{
					float distance = Common.DistanceXZ(this.FielderBasePos(b), this.m_stFielder[i].pos);
					if (distance < nearestDis)
					{
						nearestDis = distance;
						cover = i;
					}
				}
			}
		}
		return cover;
	}

	/// <summary>
	/// Maps a base index to the fielder with its Cover job, or 10; base 4 gives 10.
	/// </summary>
	public int GetBaseCover(int b)
	{
		int result = 10;
		switch ((Base)b)
		{
		case Base.Base1:
			result = this.GetPartJob(Fielder.Job.Cover_1B);
			break;
		case Base.Base2:
			result = this.GetPartJob(Fielder.Job.Cover_2B);
			break;
		case Base.Base3:
			result = this.GetPartJob(Fielder.Job.Cover_3B);
			break;
		case Base.Home:
			result = this.GetPartJob(Fielder.Job.Cover_Home);
			break;
		}
		return result;
	}

	/// <summary>
	/// Base position nudged for the fielder: first base 0.3 toward -x, second 0.15 toward +z, third
	/// 0.3 toward +x; home is unchanged.
	/// </summary>
	public UnityEngine.Vector3 FielderBasePos(int b)
	{
		UnityEngine.Vector3 result = BallPark.GetBasePos2(b);
		switch ((Base)b)
		{
		case Base.Base1:
			result.x -= 0.3f;
			break;
		case Base.Base2:
			result.z += 0.15f;
			break;
		case Base.Base3:
			result.x += 0.3f;
			break;
		}
		return result;
	}

	/// <summary>
	/// Thin wrappers passing the animation kind and parameter to the fielder's animation manager.
	/// </summary>
	public void PlayAnimThrow(FielderThrowType type, int p, float fadeValue = 0f)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.Throw, (int)type, fadeValue);
	}

	public void PlayAnimRun(float a, int p)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.Run, a, 0f);
	}

	public void PlayAnimWalk(float a, int p)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.Walk, a, 0f);
	}

	public void PlayAnimCatching(FielderCatchingType type, int p)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.Catch, (int)type, 0f);
	}

	public void PlayAnimCatchingError(FielderCatchingType type, int p)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.CatchError, (int)type, 0f);
	}

	public void PlayAnimCatchingBefore(FielderCatchingType type, int p, float fade = 0f)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.CatchBefore, (int)type, fade);
	}

	public void PlayAnimIdle(FielderIdleType type, int p, float fadeValue = 0f)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.Idle, (int)type, fadeValue);
	}

	public void PlayAnimTag(FielderAniTagType type, int p)
	{
		this.m_stFielder[p].fam.PlayAnim(FielderAniType.Tag, (int)type, 0f);
	}

	/// <summary>
	/// Catch types taken on the move: these are aimed at the catch point and run through without
	/// braking.
	/// </summary>
	public bool IsRunningCatchAni(FielderCatchingType type)
	{
		if (type == FielderCatchingType.GroundBallCatch_Run_F || type == FielderCatchingType.GroundBallCatch_Run_R || type == FielderCatchingType.GroundBallCatch_Run_L || type == FielderCatchingType.DivingCatch || type == FielderCatchingType.SlidingCatch || type == FielderCatchingType.HandCatch)
		{
			return true;
		}
		return false;
	}
}
