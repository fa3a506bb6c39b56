/*
 * Precomputes a thrown or batted ball's whole flight into per-frame position and speed arrays,
 * then plays that path back one frame at a time. SetBall steps a projectile under GRAVITY for up
 * to BALL_MAX_FRAME frames, handling ground bounces with damping, fence rebounds and crossings,
 * and fair/foul judgment, and records key frame indices. CreateBall starts playback. UpdateProc
 * runs from FixedUpdate at normal time scale or from Update in slow motion, moves the ball and
 * shadow, spins the model and calls CheckBoundEffect. That can switch to the Boxing state or, near
 * the bases, replace the path with a deflection via CheckBaseCollision. Init caches the transform
 * used by CreateBall and the slow-motion step timer.
 */
using UnityEngine;
using System;

public class Ball : MonoBehaviour {

	public Transform m_ballPrefab;
	public Transform m_ballObj;
	public Transform m_ballTrail;
	public Transform m_shadowPrefab;
	public Transform m_trans;

	[HideInInspector]
	public Vector3[] m_position = new Vector3[BALL_MAX_FRAME];
	[HideInInspector]
	public float[] m_velocity = new float[BALL_MAX_FRAME];
	/// <summary>
	/// Sizes both arrays, and BALL_MAX_FRAME - 1 serves as the "not happened yet" value for every
	/// frame marker below.
	/// </summary>
	public const int	BALL_MAX_FRAME		= 500;
    //Y=vtsinθ0-gt^2/2
	public const float GRAVITY				= 9.8f;
    //地/草地ではね返った後の減衰値	
	public const float VELOCITY_CHANGE_BOUND_FIRST = 0.78f;
	/// <summary>
	/// FIRST is multiplied by an angle-based factor only on the first ground bounce; AFTER damps
	/// each later bounce and is also used as a lower limit for that factor.
	/// </summary>
	public const float VELOCITY_CHANGE_BOUND_AFTER = 0.8f;
    //フェンスに当たった時の減衰値	
	public const float VELOCITY_CHANGE_FENCEFRONT = 0.12f;
	public const float VELOCITY_CHANGE_FENCESIDE = 0.2f;
	public const float VELOCITY_CHANGE_FENCEBACK = 0.2f;
    //ボックスモードが終わるフレーム数
    public const int BOXING_END_FRAME = 200;
    //グランドの上の高さ
    public const float BOXING_DIS = 3f;
    //ボールの回転
	private Vector3 m_rotation;

	/// <summary>
	/// HomeRun, FoulOver and GroundRuleDouble make SetBall end the judged span at m_fenceOverFrame
	/// instead of the last flight frame.
	/// </summary>
	public enum FENCERELSULT{
		None,						//  0：フェンス当たって None
		FenceHit,					//  1：フェンス最後まで行かなかった
		FoulOver,					//  2：フェンス越えちゃったので　FALUE This ball sailed past the fence. Foul ball
		HomeRun,					//  3：フェンスを越えた　HOMERUN This ball was a home run
		GroundRuleDouble,			//  4：フェンスバウンドしたツーベース打撃	This ball was a ground-rule double
	}

	[HideInInspector]
    //ボールのフレーム
	public int				m_frame;
    //フェンスに当たった時の結果
    [HideInInspector]
	public FENCERELSULT		m_ballCheckResult;
    //打者がボールを打ち出す時の方向の角度
    [HideInInspector]
	public float			m_startAngleX;
	[HideInInspector]
    //打者がボールを打ち出す時の仰角の角度
	public float			m_startAngleY;
	[HideInInspector]
    //打者がボールを打ち出す速度
	public float			m_startV;
    //ヒットされたボールを打ち出す方向の角度
    [HideInInspector]
	public float			m_startHitAngleX;
	[HideInInspector]
    //ヒットされたボールを打ち出す仰角の角度
	public float			m_startHitAngleY;
	[HideInInspector]
    //ヒットされたボールを打ち出す速度
	public float			m_startHitV;
	[HideInInspector]
    //ボールの総フレーム数
	public int				m_frameTotal				= BALL_MAX_FRAME - 1;
	[HideInInspector]
    //チェックの総フレーム数
	public int				m_checkTotalFrame			= BALL_MAX_FRAME - 1;
	[HideInInspector]
    //マウンドにバウンドしたフレーム数
	public int				m_boundFrame				= BALL_MAX_FRAME - 1;
	[HideInInspector]
    //当たった塀のフレーム数
	public int				m_fenceHitFrame				= BALL_MAX_FRAME - 1;
	[HideInInspector]
    //当たった塀を越えた場所のフレーム数 
	public int				m_fenceOverFrame			= BALL_MAX_FRAME - 1;
    //最大の高度
	private float			m_maxHeight;
	[HideInInspector]
    //バウンドしたか
	public bool				m_bBound;
	[HideInInspector]
    //ボールが作成したか
	public bool				m_bBallCreate;
	[HideInInspector]
    //ボールの状態
	int m_state;
	public enum State
	{
		None,
		Boxing,
		Stick,
	}
	[HideInInspector]
    //状態のフレーム数
	public int					m_stateFrame;
	[HideInInspector]
    //ヒットしたか
	bool						m_hitFlag;
	/// <summary>
	/// バウンドか
	/// </summary>
	bool						m_bFenceTrigger;
	[HideInInspector]
    //ファールしたか
	public bool					m_bFoulAngle;
	[HideInInspector]
    //チェックするフレーム数
	public int					m_foulCheckFrame   			= BALL_MAX_FRAME - 1;
    //軌跡を見えるか
	bool						m_bTrail;
	/// <summary>
	/// Time left until the next frame in slow-motion playback; its remaining fraction of
	/// fixedDeltaTime is the interpolation weight.
	/// </summary>
	float m_stepTimeLeft;

	GameObject m_sandEff = null;

    //直近のバウンドエフェクトのフレーム数
	int							m_preBoundEffectFrame = 0;

	void Start () {

	}

    //ボールの各パラメータを設定
	public void Init(){
		// Playback starts from frame 0 with an empty path until SetBall fills it.
		m_frame							= 0;
		m_frameTotal					= 0;
		m_boundFrame					= BALL_MAX_FRAME - 1;
		m_trans 						= transform;
		m_stepTimeLeft = Time.fixedDeltaTime;
	}

    //対戦モードの時に使われる
	void FixedUpdate(){
		// Exactly one of FixedUpdate and Update advances the ball for any time scale, so frames
		// never step twice.
		if( Time.timeScale >= 1f ){
			UpdateProc ();
		}
    }

    //トレーニングモードの時に使われる
	void Update ()
    {
	    //スピードは0から1までの場合
		if( Time.timeScale < 1f )
        {
			UpdateProc ();
		}
	}

    //キーのプロセッサー
	public void KeyProc(){
        //ボックスモードと移動モードの場合
		if( GetState() == Ball.State.Boxing || GetState() == Ball.State.Stick )
        {
            // ボールのスピードを上げる
			m_stateFrame+= 2;
		//エフェクトを作成
			Vector3 effPos = m_ballObj.transform.position;
			// The caller has already advanced m_stateFrame by two, so repeated presses reach
			// BOXING_END_FRAME sooner and end the Boxing state early; the effect is then placed up
			// to 1 to either side and 0.5 to 1.5 above the ball.
			effPos.x += UnityEngine.Random.Range(-1f, 1f);
			effPos.y += UnityEngine.Random.Range(0.5f, 1.5f);
			effPos.z += UnityEngine.Random.Range(-1f, 1f);
			GameObject effect = Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect("fxp_hit_100_miss"),effPos,Quaternion.identity);
			effect.transform.localScale = new Vector3(3f,3f,3f);
			// The effect object is removed 0.8 seconds after spawning.
			Destroy(effect,0.8f);
		}
	}

    public void UpdateProc()
    {
        // In slow motion, scaled deltaTime is used up against one fixedDeltaTime per frame; e.g.
        // fixedDeltaTime 0.02 and deltaTime 0.01 leave 0.01, so the ball is drawn halfway between
        // frames m_frame - 1 and m_frame.
        if (Time.timeScale < 1f)
        {
            m_stepTimeLeft -= Time.deltaTime;
            if (m_stepTimeLeft > 0) {
                // The m_frame > 0 check keeps the m_frame - 1 index valid.
                if (m_bBallCreate && (m_frame <= m_frameTotal) && (m_frame > 0)) {
                    Vector3 pos = Vector3.Lerp(m_position[m_frame - 1], m_position[m_frame], (Time.fixedDeltaTime - m_stepTimeLeft) / Time.fixedDeltaTime);
                    // The ball is drawn 0.15 above the path point and the shadow 0.06 above the
                    // ground under it.
                    m_ballPrefab.position = new Vector3(pos.x, pos.y + 0.15f, pos.z);
                    //陰を設定
                    float bottomHeight = BallPark.GetBottomHeight(pos);
                    m_shadowPrefab.position = new Vector3(pos.x, bottomHeight + 0.06f, pos.z);
                    CheckBoundEffect(bottomHeight);
                }
                return;
            }
            // Adding rather than resetting keeps the leftover time, so over many updates one frame
            // still passes per fixedDeltaTime.
            m_stepTimeLeft += Time.fixedDeltaTime;
            m_frame++;
            // Both counters stop at 100000 so a ball left idle cannot overflow them.
            if (m_frame >= 100000) { m_frame = 100000; }
            m_stateFrame++;
            if (m_stateFrame >= 100000) { m_stateFrame = 100000; }
        }
		//ボール状態	
		if( m_bBallCreate && ( m_frame <= m_frameTotal ) ){
			//陰を設定
			float bottomHeight = BallPark.GetBottomHeight(m_position[m_frame]);
			//ボールの位置を設定
			if( Time.timeScale >= 1f ){
				// In slow motion the drawn position comes only from the interpolation above, so
				// direct placement is limited to normal speed.
				m_ballPrefab.position		= new Vector3( m_position[m_frame].x, m_position[m_frame].y + 0.15f, m_position[m_frame].z );
				m_shadowPrefab.position		= new Vector3( m_position[m_frame].x, bottomHeight + 0.06f, m_position[m_frame].z );
			}
			//バウンドしたの後ボールの転がる効果
			if( (m_frame > m_boundFrame) || (m_frame > m_fenceHitFrame) ){
				//ボールの回転
				if( m_frame == m_boundFrame + 1 || m_frame == m_fenceHitFrame + 1) {
					// The angle sets the facing once on the first frame after a bounce or fence hit.
					float vX = ( m_position[m_frame].x - m_position[m_frame - 1].x );
					float	vZ = ( m_position[m_frame].z - m_position[m_frame - 1].z );
					// On the first frame after a bound or fence hit, the heading is taken from the
					// last horizontal step and set as a Y rotation before the X roll begins.
					float		angle = ( Common.Angle( vX, vZ ) - 90f) * -1f;
					m_ballObj.localRotation = Quaternion.Euler(0f, angle, 0f);
				}
				// Roll speed grows with the stored speed; e.g. a speed of 4 turns 2 + 100 + 2 =
				// 104 degrees this frame.
				m_ballObj.Rotate(2f + m_velocity[m_frame] * 25f + 2f , 0 , 0);
			}
            else{
				m_ballObj.Rotate(m_rotation.x,m_rotation.y,m_rotation.z);
			}

			CheckBoundEffect(bottomHeight);
		}

        //対戦モードの時に使われる
		if( Time.timeScale >= 1f ){
			// At normal speed the frame advances after drawing, so the first frame shown is the
			// one CreateBall set.
			m_frame++;
			if( m_frame >= 100000 ) { m_frame = 100000;}
			m_stateFrame++;
			if( m_stateFrame >= 100000 ) { m_stateFrame = 100000;}
		}
		//ボックスの状態の時
		if( GetState() == Ball.State.Boxing && m_stateFrame >= BOXING_END_FRAME ){
			SetState( Ball.State.None );
			Common.Delete(m_sandEff);
			m_ballObj.localScale				= new Vector3( 1f , 1f , 1f );
			// The bound frame is used because Boxing starts only on that frame and SetBoxing cut
			// the path there.
			m_ballPrefab.position				= new Vector3( m_position[m_boundFrame].x, m_position[m_boundFrame].y + 0.15f, m_position[m_boundFrame].z );
			m_ballObj.localPosition 			= Vector3.zero;
			m_shadowPrefab.position				= new Vector3( m_position[m_boundFrame].x,	BallPark.GetBottomHeight(m_position[m_boundFrame]) + 0.06f,		m_position[m_boundFrame].z );
			if(DefenceManager.GetInstance()!=null){
				DefenceManager.GetInstance().m_defenceUI.InGameLabel.SetActive(false);
			}

		}
		
	}

	/// <summary>
	/// Detects the frame the ball lands: the previous point was above the ground at a speed over
	/// 10, this point is at ground height, and the last effect was more than 10 frames ago; the
	/// equality depends on SetBall storing the ground height itself as y on a bounce frame.
	/// </summary>
	void CheckBoundEffect(float bottomHeight)
    {
		if((m_frame > 0)){
		//地面のファクターと接触したの場合
			if (m_position[m_frame - 1].y > bottomHeight && m_velocity[m_frame - 1] > 10 && m_preBoundEffectFrame + 10 < m_frame && m_position[m_frame].y == bottomHeight)
            {
				m_preBoundEffectFrame = m_frame;
                //バウンドのエフェクト
				Vector3 effPos = m_position[m_frame];
				effPos.y += 0.15f;
				UnityEngine.Object effect = Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect("fxp_ballbounce_103"),effPos,Quaternion.identity);
				Destroy(effect,0.8f);
                //ボックスの条件
				if(m_frame == m_boundFrame && m_boundFrame != m_fenceHitFrame && m_ballCheckResult != FENCERELSULT.FoulOver && m_ballCheckResult != FENCERELSULT.HomeRun && m_bFoulAngle == false && m_hitFlag ) {
					if(m_hitFlag ==true && DefenceManager.GetInstance().m_fielder.m_stun == false && DefenceManager.GetInstance().m_fielder.m_catchMiss == false) {
						if(DefenceManager.GetRandomRatio(50) && DefenceManager.GetInstance().m_bSkill) {
							SetBoxing();
						}
					}
				}
			}

			// The base check runs only inside a box around the infield bases, widened by 0.5 on
			// each side, and with the ball within 0.05 of the ground.
			if(m_position[m_frame].z > BallPark.GetBasePos2(Base.Base2).z+ 0.5f) return;
			if(m_position[m_frame].z < BallPark.GetBasePos2(Base.Base1).z- 0.5f) return;
			if(m_position[m_frame].x < BallPark.GetBasePos2(Base.Base3).x- 0.5f) return;
			if(m_position[m_frame].x > BallPark.GetBasePos2(Base.Base1).x+ 0.5f) return;
			if(m_position[m_frame].y > bottomHeight+ 0.05f) return;

			//野手と塁との衝突チェック
			CheckBaseCollision();
		}
	}

    //ボールの状態を設定
	public void	SetState( State state ){
		m_state			= (int)state;
		//フレームのリセット
		m_stateFrame 	= 0;
	}

    //ボールの状態を取得
	public State GetState(){
		return (State)m_state;
	}
    //ボールの軌跡を設定(逆回転無し)
	public void SetBall( float angleX, float angleY, float v , Vector3 startPosition, bool hitFlag , bool trailFlag_ , bool missBall_ = false) 
    {
		// Same path with no spin before the first bound.
		SetBall(angleX,angleY,v , startPosition , hitFlag , trailFlag_, Vector3.zero, missBall_);
	}
    //ボールの軌跡を設定
	public void SetBall( float angleX, float angleY, float v , Vector3 startPosition, bool hitFlag , bool trailFlag_, Vector3 rotation, bool missBall) {

		// A hit ball always shows its trail, whatever the caller passed.
		if (hitFlag) { trailFlag_ = true; }

		//角度の修正
		if( angleY > 90f ) {
			angleX += 180f;
			angleX %=360;
			angleY =  180f - angleY;
		}
		//初期設計
		m_hitFlag				   		= hitFlag;
		m_preBoundEffectFrame	   		= 0;
		// Every frame marker is reset to the "not happened" value before the new path is computed.
		m_frameTotal						= BALL_MAX_FRAME - 1;
		m_frame							= 1;
		m_boundFrame						= BALL_MAX_FRAME - 1;
		m_fenceHitFrame						= BALL_MAX_FRAME - 1;
		m_fenceOverFrame					= BALL_MAX_FRAME - 1;
		m_foulCheckFrame					= BALL_MAX_FRAME - 1;
		m_startAngleX					= angleX;
		m_startAngleY					= angleY;
		m_startV						= v;
		m_rotation						= rotation;


		//初期位置
		Vector3 position	= startPosition;
		//最大の高度
		m_maxHeight						= Common.GetArcMaxHeight( v , angleY , GRAVITY );

		if( hitFlag ) {
			m_startHitAngleX				= angleX;
			m_startHitAngleY				= angleY;
			m_startHitV						= v;
		}

		m_bTrail						= trailFlag_;


		//ホームランの判定
		if( hitFlag ){
			m_bFoulAngle				= false;
			m_ballCheckResult			= FENCERELSULT.None;
		}
		//バウンドの判定
		m_bBound							= false;

		//ボールの作成の判定
		m_bBallCreate						= false;
		// The ball is shown at the start point, but m_bBallCreate stays false so UpdateProc does
		// not move it until CreateBall.
		m_ballPrefab.position				= new Vector3( startPosition.x, startPosition.y + 0.15f, startPosition.z );
		m_shadowPrefab.position				= new Vector3( startPosition.x, 0, startPosition.z );
	

		// Frame 0 of the path is the launch point at the launch speed.
		m_position[0]						= startPosition;
		m_velocity[0]						= v;

		float		posX					= startPosition.x;
		float		posY					= startPosition.y;
		float		posZ					= startPosition.z;
		//フレームの時間
		float		t						= Common.t;
		//ファウルの時に使われる座標
		float						fenceHitPointX			= 0f;
		float						fenceHitPointZ			= 0f;


		//先頭からファウルボールのステータスに決める
		bool						bFoulProc				= false;
		//ファウルの場合
		if(	hitFlag == false ){
			bFoulProc				= true;
		}

		int							velocityChangeFrame 	= 100;
		int							velocityChangeCount		= 0;

		m_frame					= 0;	
		float preY = 0;
		for ( int i = 1; i < BALL_MAX_FRAME; i++ )
        {
			float dt;
			// Before the first bound a hit ball moves horizontally one Common.t step from its
			// previous point; afterwards, and for all unhit balls, position holds the last bounce
			// or fence point and the offset grows with elapsed t.
			if( hitFlag == true && i < m_boundFrame ) {

				if(preY < posY && i > 10 ){
					rotation.y *= 0.9f;
				}

				dt = Common.t;

				position.x = posX;
				position.z = posZ;
				preY = posY;
			}else {
				dt	= t;
				
			}

			//位置を変更
			posX = position.x + v * Common.Cos( angleY ) * dt * Common.Cos( angleX );
			posZ = position.z + v * Common.Cos( angleY ) * dt * Common.Sin( angleX );
            // Height follows y0 + v sin(angleY) t - g t²/2 from the anchor; e.g. v 30, angleY 30
            // and t 0.5 give 7.5 - 1.225 = 6.275 above it.
            posY = position.y + v * Common.Sin(angleY) * t - (GRAVITY * t * t * 0.5f);

			//塀のフラグを初期化
			m_bFenceTrigger = false;
			//ホームランの判定で使われるオブジェクト
			float		fenceLinear				= 0f;
			bool fenceHomeRun = false ;
			//まだ塀に当たっていない場合
			if( i > 2 && m_fenceHitFrame == BALL_MAX_FRAME - 1 && m_fenceOverFrame == BALL_MAX_FRAME - 1){
				//塀の当たり判定
				int fenceId = BallPark.Fence_check( m_position[i-1], new Vector3( posX, posY, posZ) );
				if( fenceId >= 0 ){
                    m_bFenceTrigger = true;
					//塀を越えた
					if(fenceId >= 100) {
						fenceHomeRun = true;
					}else {
						//塀の座標データ
						float fenceDz = BallPark.m_fencePoint[fenceId].z - BallPark.m_fencePoint[fenceId + 1].z;
						float fenceDx = BallPark.m_fencePoint[fenceId].x - BallPark.m_fencePoint[fenceId + 1].x;

						// Slope of the wall segment in x-z; the ball's line runs from the origin
						// through its x-z point, with slope 0 when posX is 0.
						fenceLinear = fenceDz / fenceDx;
						float ballLinear = 0;
						//オブジェクト塁の中心線
						if( posX != 0f ){
							ballLinear = posZ / posX;
						}
					//塀と中心線の間の交点を求める
						Vector2 hitPoint = Common.GetIntersection(fenceLinear, new Vector2(BallPark.m_fencePoint[fenceId].x, BallPark.m_fencePoint[fenceId].z), ballLinear, new Vector2(posX, posZ));
						// This intersection is where a rebounding ball is placed on the wall.
						fenceHitPointX = hitPoint.x;
						fenceHitPointZ = hitPoint.y;
					}
				}
			}
			if( m_bFenceTrigger) {

					// Direction of the ball from the origin in x-z; within BALLPARK_FOUL_ANGLE of
					// 0 or 180 degrees counts as foul.
					float angle = Common.Angle( posX , posZ );
					//ホームランの判定
					if(fenceHomeRun){

						if( hitFlag == true && bFoulProc == false ) {
							bFoulProc	= true;
							if( angle < BallPark.BALLPARK_FOUL_ANGLE || angle > 180f - BallPark.BALLPARK_FOUL_ANGLE ) {
								m_bFoulAngle = true;
								m_foulCheckFrame = i;
							}
						}

						if(!m_bBound) {
							if( m_bFoulAngle == false ) {
								m_ballCheckResult = FENCERELSULT.HomeRun;
								m_fenceOverFrame = i;
							} else{
								m_ballCheckResult = FENCERELSULT.FoulOver;
								m_fenceOverFrame = i;
								m_foulCheckFrame = i;
							}
						}
						else{
							if( m_bFoulAngle == false ) {
								m_ballCheckResult = FENCERELSULT.GroundRuleDouble;
								m_fenceOverFrame = i;
							} else{
								m_ballCheckResult = FENCERELSULT.FoulOver;
								m_fenceOverFrame = i;
								m_foulCheckFrame = i;
							}
						}
					}else{
						// Striking the wall is a FenceHit; foul is judged here only if the ball
						// has not yet bounced.
						m_ballCheckResult = FENCERELSULT.FenceHit;

						if( hitFlag == true && !m_bBound && bFoulProc == false ) {
							bFoulProc	= true;
							if( angle < BallPark.BALLPARK_FOUL_ANGLE || angle > 180f - BallPark.BALLPARK_FOUL_ANGLE ) {
								m_bFoulAngle = true;
								m_foulCheckFrame = i;
							}
						}
					}

				if(m_ballCheckResult == FENCERELSULT.FenceHit) {
					//跳ね返る処理
					// The slope of the last frame's travel is reflected off the fence slope to
					// turn angleX.
					float ballLinear = ( posZ - m_position[i-1].z ) / ( posX - m_position[i-1].x );
					//塀の方向の角度
					//反射角度を計算して、ボールの軌跡も修正する
					angleX  += Common.AngleReflection(fenceLinear , ballLinear);

					//ボールの速度を減衰
					v *= VELOCITY_CHANGE_FENCEFRONT;

					// Keeps angleX within 0 to 360; e.g. -20 becomes 340.
					if( angleX < 0 ) { angleX += 360f;}
					angleX %= 360;

					//ボールの位置は塀です
					posX = fenceHitPointX;
					posZ = fenceHitPointZ;

					// The wall point becomes the new anchor and t restarts; a rising ball keeps
					// angleY, while a falling one takes a new angleY, truncated to whole degrees,
					// from its last z and y change.
					position.x = posX;
					position.y = posY;
					position.z = posZ;
					if( posY - m_position[i-1].y > 0f ) {
						t                   = 0;
					}else {
						t                   = 0;
						angleY = (int)Common.Angle( posZ - m_position[i-1].z, posY - m_position[i-1].y );
					}

					//バウンドのフラグを初期化
					if( !m_bBound ) {
						m_bBound 	= true;
						if( m_boundFrame == BALL_MAX_FRAME - 1 )
							m_boundFrame= i;
					}

					//ボールの位置は塀だから、塀フラグを初期化
					m_bFenceTrigger	= false;
					// Setting m_fenceHitFrame also stops further fence tests for this path.
					m_fenceHitFrame	= i;
				}
			}


			//地に跳ね返った後のつづきの軌跡
			float bottomHeight = 0f;
			// Ground height is looked up only at or below MOUND_HEIGHT; above it the 0 default
			// cannot trigger a bounce.
			if(posY <= BallPark.MOUND_HEIGHT){
				bottomHeight = BallPark.GetBottomHeight(new Vector3(posX,posY,posZ));
			}
            if (posY <= bottomHeight && i > 1) //prevent a round 1 collision
            {


                 // On contact the point becomes the new anchor, height is clamped to the ground
                 // and t restarts.
                 position.x = posX; position.z = posZ; position.y = 0;
                float fBounceHeight = posY;
				posY = bottomHeight;
				t 				= 0;

				// The first bounce damps by landing angle; e.g. angleY 40 gives (50 × 0.0121)² ≈
				// 0.37, raised to the 0.5 floor, so v × 0.78 × 0.5 = 0.39 rises to 0.4 and angleY
				// becomes 20.
				if( velocityChangeCount == 0 )
                {
					float fVelocityChangeBias = 1, fVelocityChange;
					if (Mathf.Abs(angleY) > 5) {
						fVelocityChangeBias = (90 - Mathf.Abs(angleY)) * 0.0121f;
					}
					fVelocityChange = fVelocityChangeBias * fVelocityChangeBias;
					if (Mathf.Abs(angleY) < 5) {
						if (fVelocityChange < VELOCITY_CHANGE_BOUND_AFTER) { fVelocityChange = 0.9f; }
					}else if (Mathf.Abs(angleY) < 10) {
						if (fVelocityChange < VELOCITY_CHANGE_BOUND_AFTER) { fVelocityChange = VELOCITY_CHANGE_BOUND_AFTER; }
					}else if (Mathf.Abs(angleY) < 20) {
						if (fVelocityChange < 0.7f) { fVelocityChange = 0.7f; }
					}else if (Mathf.Abs(angleY) < 30) {
						if (fVelocityChange < 0.6f) { fVelocityChange = 0.6f; }
					}else {
						if (fVelocityChange < 0.5f) { fVelocityChange = 0.5f; }
					} 

					if( hitFlag == true && angleY < 0 && fVelocityChange < VELOCITY_CHANGE_BOUND_AFTER ) { fVelocityChange = VELOCITY_CHANGE_BOUND_AFTER; }

					if( hitFlag == false && fVelocityChange < VELOCITY_CHANGE_BOUND_AFTER ) { fVelocityChange = VELOCITY_CHANGE_BOUND_AFTER; }

					float		gVelocityChange 	= VELOCITY_CHANGE_BOUND_FIRST * fVelocityChange;

					if( gVelocityChange < 0.4f ) { gVelocityChange = 0.4f; }
					v	*= gVelocityChange;

					angleY *= fVelocityChange;
					angleY = Mathf.Abs( angleY );
					// Elevation never drops below 4 degrees after the first bounce; e.g. angleY 3
					// keeps a factor of 1 and is raised to 4.
					if( angleY < 4f ) {
						angleY = 4f;
					}
					velocityChangeFrame= i;
					velocityChangeCount++;
					Vector3 before = m_position[i-1];
					Vector3 after = new Vector3( posX, fBounceHeight, posZ);
					// The contact point is where the step crosses zero height; e.g. before.y 1 and
					// after.y -3 give a fraction 1 / (3 + 1) = 0.25 along the step.
					Vector3 contactPoint = before + ((after - before) * before.y / (Mathf.Abs(after.y) + before.y ) );

					posX = contactPoint.x;
					posZ = contactPoint.z;
				}else if (missBall) {
					// A ball deflected off a base re-damps at most once per 6 frames; a normal
					// path waits more than 10 + 10 × count frames, e.g. more than 20 after the
					// first bounce.
					if (i-velocityChangeFrame > 5 ) {//Miss bounds
						v *= VELOCITY_CHANGE_BOUND_AFTER;
						//-angleYの場合、バットのスイングはちょっとだけ失敗した、だから再加減が必要
						if( velocityChangeCount < 2 ) {
							// A hit launched below horizontal loses extra speed, a further 0.8 ×
							// cos(angleY), on its first two later bounces.
							if( hitFlag == true && m_startAngleY < 0 ) {
								v *= VELOCITY_CHANGE_BOUND_AFTER * Common.Cos( Mathf.Abs(angleY) );
							}					
							angleY *= 0.7f;

						}else if( velocityChangeCount < 5 ) {
							angleY *= 0.5f;
						} else {
							angleY *= 0.3f;
						}
						velocityChangeFrame= i;
						velocityChangeCount++;
					}
				}else if( i - velocityChangeFrame > 10 + 10*velocityChangeCount ) {//Hit bounds
					// Later bounces cut speed by 0.8 and elevation by 0.7, 0.5 or 0.3 as the
					// bounce count grows.
					v *= VELOCITY_CHANGE_BOUND_AFTER;
					//-angleYの場合、バットのスイングはちょっとだけ失敗した、だから再加減が必要
					if( velocityChangeCount < 2 ) {
						if( hitFlag == true && m_startAngleY < 0 ) {
							v *= VELOCITY_CHANGE_BOUND_AFTER * Common.Cos( Mathf.Abs(angleY) );
						}					
						angleY *= 0.7f;

					}else if( velocityChangeCount < 5 ) {
						angleY *= 0.5f;
					} else {
						angleY *= 0.3f;
					}
					velocityChangeFrame= i;
					velocityChangeCount++;
				}
				//バウンドのフラグを初期化
				if( !m_bBound ) {
					m_bBound 	= true;

					// The bound frame is kept from the first contact, whether ground or fence.
					if( m_boundFrame == BALL_MAX_FRAME - 1 ) {
						m_boundFrame= i;
					}
				}
            }

			//ファール判定
			if( hitFlag == true && m_bFoulAngle == false && posZ < BallPark.m_basePosition[3].y && i > m_boundFrame && Mathf.Abs( posX ) > posZ){
				bFoulProc			= true;
				m_bFoulAngle			= true;
				m_foulCheckFrame			= i;
			}

			//ボールの位置と速度のデータを設定
			m_position[i].x		= posX;
			m_position[i].z		= posZ;
			m_position[i].y		= posY;
			
			m_velocity[i]			= v;
			
			// t gains one Common.t per frame since the last anchor.
			t				+= Common.t;


			//ファウルに関する判定
			if( !m_bFoulAngle && !bFoulProc ) {
				// Until decided, foul is judged at the bound frame past the base line, at exactly
				// zero height if the launch heading was outside 45 to 135 degrees, or at a fence
				// frame, the last frame or when speed falls below 1.
				if(m_boundFrame == i) {//next frame is ground
					if( posZ >= BallPark.m_basePosition[3].y ) {
						bFoulProc = true;
						if( Mathf.Abs( posX ) > posZ ) {
							m_bFoulAngle = true;
							m_foulCheckFrame = i;
						}
					}
				}else if( posY == 0){
					if( Mathf.Abs( posX ) > posZ ) {
						if( m_startAngleX > 135 || m_startAngleX < 45 ) {
							m_bFoulAngle = true;
							m_foulCheckFrame = i;

							// If the bound point itself was outside the lines, the foul is judged
							// from the bound frame.
							if( Mathf.Abs( m_position[ m_boundFrame ].x ) > m_position[ m_boundFrame ].z ) {
								m_foulCheckFrame = m_boundFrame;
							}
						}
					}
				}else if( i == m_fenceHitFrame || i == m_fenceOverFrame || i >= BALL_MAX_FRAME - 1 || v < 1) {
					bFoulProc = true;
					if( Mathf.Abs( posX ) > posZ ) {
						m_bFoulAngle = true;
						m_foulCheckFrame = i;
					}

				}
			}
			//ボールの飛行が終わった
			if( i >= BALL_MAX_FRAME - 1 || v < 1 && posY <= 0) {
				m_frameTotal = i;
				break;
			}


		}

		//塀と接触したの場合
		if( m_ballCheckResult == FENCERELSULT.FoulOver || m_ballCheckResult == FENCERELSULT.GroundRuleDouble || m_ballCheckResult == FENCERELSULT.HomeRun ) {
			// A ball that passed the fence is judged up to the crossing frame, a foul up to its
			// foul frame, and any other ball to the end of its path.
			m_checkTotalFrame = m_fenceOverFrame;
		}
		//ファールボール
		else if( m_bFoulAngle ){
			//チェックするフレーム数はファールのフレームから
			m_checkTotalFrame = m_foulCheckFrame;
		}else{
			//チェックするフレーム数は総フレーム数から
			m_checkTotalFrame = m_frameTotal;
		}

		// A foul ball whose first bound landed outside the lines is judged from that bound frame.
		if( m_bFoulAngle && m_bBound && m_boundFrame < m_foulCheckFrame && Mathf.Abs( m_position[m_boundFrame].x ) > m_position[m_boundFrame].z ) {
			m_foulCheckFrame		= m_boundFrame;			
			m_checkTotalFrame	= m_foulCheckFrame;
		}
	}

    //ボールを作成
    public void CreateBall (int waitFrame_, int viewStFrame){
        //ボールのフラグをTrueになる
		m_bBallCreate			= true;
        //ボールのフレーム数を設定
		m_frame					= viewStFrame;
        //親Transformを設定
		m_trans.parent			= PlayManager.GetInstance().m_defenceMgr.transform;
        //アクティブ
		Common.View(gameObject);
		Common.View(m_shadowPrefab);
        //トレイル
		if( m_bTrail ){
			// Trail visibility follows the flag from the last SetBall, which is forced on for
			// hits.
			m_ballTrail.gameObject.SetActive( true );
		}else{
			m_ballTrail.gameObject.SetActive( false );
		}
		gameObject.SetActive( true );
		m_shadowPrefab.rotation		= Quaternion.Euler( 0 , 0 , 0 );
	}

    	//ボールの軌跡の色を設定
	public void SetTrailColor( float power ){
		Color col;
		// More than 35 is red and more than 28 white; e.g. 30 gives white, and 28 or less gives
		// yellow.
		if( power > 35f ){
			col = Color.red;
		}
		else if( power > 28f ){
			col = Color.white;
		}
		else{
			col = Color.yellow;
		}
		m_ballTrail.gameObject.GetComponent<TrailRenderer>().startColor = col;

	}

    //ベースと野手と衝突をチェック
	void CheckBaseCollision(){
		int			contIndex	;
	
		contIndex	= BallPark.CollisionBase( GetCurrPos3() );
		// A negative index means no base was touched; index 0 turns the ball 10 to 30 degrees one
		// way, any other index 10 to 30 degrees the other.
		if( contIndex > -1 ) {
			//跳ね返る方向の角度
			float		angle					= 0;
			//跳ね返る仰角の角度
			float		angleY					= Mathf.Abs(m_startHitAngleY) + DefenceManager.GetRandomValue(5,10);
			//跳ね返る速度
			float		v						= m_velocity[m_frame];
			//ベースの衝撃方向が違います
			if(contIndex == 0) {
				angle = m_startAngleX + Common.Rand( -30, -10 );
			}else {
				angle = m_startAngleX + Common.Rand( +10, +30 );
			}
			// Deflected speed is 70 to 100 percent of the current frame's speed, by the percentage
			// DefenceManager.GetRandomValue returns.
			v = v*DefenceManager.GetRandomValue(70 , 100)*0.01f;
			//軌跡を作成
			SetBall( angle , angleY ,
					v,
					m_position[ m_frame ] , false , false, true);
			// The path is rebuilt as an unhit ball with no trail and the missBall bounce rule,
			// then replayed from frame 0, which overwrites the arrays mid-playback.
			CreateBall( 0 , 0);

			//野手の捕球をリセット
			if( DefenceManager.GetInstance().m_fielder != null ){
				DefenceManager.GetInstance().m_fielder.CatcherReset();
			}
		}
		
	}

	/// <summary>
	/// ゴールドグローブ独自機能
	/// ボックス
	/// </summary>
	void SetBoxing(){

		// Cuts the flight at the current frame, which is the bound frame, lifts the ball 0.75 and
		// picks one of five sand effects at 20 percent each, kept in m_sandEff so UpdateProc can
		// remove it when Boxing ends.
		m_frameTotal = m_frame;
		m_checkTotalFrame 	= m_frameTotal;
		SetState( Ball.State.Boxing );

		m_ballPrefab.position				= new Vector3( m_position[m_boundFrame].x, m_position[m_boundFrame].y + 0.75f, m_position[m_boundFrame].z );
		Vector3 effPos = m_position[m_boundFrame];
		effPos.y = 0.5f;

		string effectName = string.Empty;

		int rand = UnityEngine.Random.Range(0,100);

		if(rand < 20){
			effectName = "fxp_mata_sand_casting_01";
		}else if(rand < 40){
			effectName = "fxp_mata_sand_catch_01";
		}else if(rand < 60){
			effectName = "fxp_mata_sand_drop_01";
		}else if(rand < 80){
			effectName = "fxp_mata_sand_hit_01";
		}else if(rand < 100){
			effectName = "fxp_mata_sand_ball_01";
		}
			
			
		m_sandEff = Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadEffect("InGame/Effect_Character/"+effectName),effPos,Quaternion.identity);
		DefenceManager.GetInstance().m_fieldViewCameraCtl.SetTarget( m_ballObj , Vector3.zero, 30f);
		if(DefenceManager.GetInstance()!=null){
			DefenceManager.GetInstance().m_fielder.BallBoxing();
			if(GameManager.GetInstance().m_myHomeAway == GameManager.GetInstance().GetHomeAwayDefence()){
				DefenceManager.GetInstance().m_defenceUI.InGameLabel.SetActive(true);
			}
		}
	}

    /// <summary>
    /// ゴールドグローブ独自機能
    /// スティック
    /// </summary>
    void SetStick() {
		// Ends the path at the current frame in the same way as Boxing.
		m_frameTotal = m_frame;
		m_checkTotalFrame 	= m_frameTotal;
		m_ballObj.localScale				= new Vector3( 1f , 1f , 1f );
		//ゴールドグローブ独自機能
		if( DefenceManager.GetInstance().m_fielder != null ){
			DefenceManager.GetInstance().m_fielder.BallStick();
		}
	}

	public float GetCurrPosX() {
		int f = m_frame;
		// Reads past the end of playback return the final point of the path.
		if( m_frame > m_frameTotal ) { f = m_frameTotal; }
		return m_position[f].x;
	}
	public float GetCurrPosY() {
		int f = m_frame;
		if( m_frame > m_frameTotal ) { f = m_frameTotal; }
		return m_position[f].y;
	}
	public float GetCurrPosZ() {
		int f = m_frame;
		if( m_frame > m_frameTotal ) { f = m_frameTotal; }
		return m_position[f].z;
	}

	public Vector2 GetCurrPos2() {
		int f = m_frame;
		if( m_frame > m_frameTotal ) { f = m_frameTotal; }
		return new Vector2( m_position[f].x , m_position[f].z );
	}
	public Vector3 GetCurrPos3() {
		int f = m_frame;
		if( m_frame > m_frameTotal ) { f = m_frameTotal; }
		return m_position[ f ];
	}
	
	//Hit前の軌跡を表示
	public void	SetBallTrail( bool bActive ) {
		m_ballTrail.gameObject.SetActive( bActive );
	}
	//陰を表示
	public void SetShadow( bool bActive ) {
		m_shadowPrefab.gameObject.SetActive( bActive );
	}
	//ボールを非表示にする
	public void	HideBall() {
		// Cutting m_frameTotal to the current frame stops UpdateProc from drawing further frames.
		Common.Hide( gameObject );
		Common.Hide( m_shadowPrefab );
		m_bBallCreate = false;
		m_frameTotal = m_frame;
	}
    //ボールの位置を設定
	public void SetPos( Vector3 vec ) {
		m_trans.position = vec;
	}
	public void SetLocalPos( Vector3 vec ) {
		m_trans.localPosition = vec;
		// The visual child is reset onto the moved root.
		m_ballPrefab.localPosition = Vector3.zero;
	}
    //オブジェクトの親を設定
	public void SetParent( Transform parent ) {
		m_trans.parent = parent;
	}

	//ボールを削除
	public void DeleteBall () {
		Common.Delete( gameObject );
	}

}
