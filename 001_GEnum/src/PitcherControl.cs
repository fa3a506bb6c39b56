/*
 * Drives the pitcher model: it hangs two copies of a ball prefab on the hand bones, generates a
 * set of pitch types and target positions, and plays the wind-up, emotion and power-pitch
 * animations. PitchingEvent then launches the game ball through TootaManager. Open caches
 * m_tootaMgr, which Set_Pitching, EmotionAniPlay and ThrowBall use. The ball-visibility methods
 * toggle the objects that SetData assigns. m_aniPlay blocks a second wind-up until Init_Ani clears
 * it. The pitch type given to Set_Pitching waits in m_tempBallType until ThrowBall passes it to
 * SetBallTween.
 */
using System.Collections.Generic;
using UnityEngine;

public class PitchingPathData
{
	public Vector3[]	m_bezierPathData = null;	// 베지어 곡선 포인트
	public float		m_ballSpeed		 = 0.0f;	// 볼스피드
	public Vector3		m_rotateDirection;			// 회전 방향
}

/// <summary>
/// One generated pitch: m_type is 0 to 4, an index into SelectPitchingControl's five sprite names,
/// and m_pos is a world position on the strike-zone grid.
/// </summary>
public class PitData
{
	public int		m_type = 0;			// 타입
	public Vector3	m_pos = Vector3.zero;	// 위치
}

public class PitcherControl : PlayerCtrl 
{
	/// <summary>
	/// Where the visible pitcher ball sits; PitcherBallHideViewControl maps NONE, GLOVE and HAND
	/// onto the two ball objects, and MAX changes nothing.
	/// </summary>
	public enum PITCHERBALLCONTROL_CURRENTSTATE
	{
		PITCHERBALLCONTROL_CURRENTSTATE_NONE,
		PITCHERBALLCONTROL_CURRENTSTATE_GLOVE,
		PITCHERBALLCONTROL_CURRENTSTATE_HAND,
		
		PITCHERBALLCONTROL_CURRENTSTATE_MAX
	};

	[HideInInspector]
	private TootaManager		m_tootaMgr				= null;	// 투타 매니저
	/// <summary>
	/// Filled by SetPitData and used up one entry at a time by SelectPitchingControl, which removes
	/// the index it throws.
	/// </summary>
	public List<PitData>		m_pitData				= new List<PitData>();	// 투구 데이터

	[HideInInspector]
	public short		m_tempBallType;
	[HideInInspector]
	public bool			m_aniPlay;

	public GameObject	m_pitchingHandObject = null;
	public GameObject	m_ballObjectInGlove = null;
	public GameObject	m_ballObjectInPitHand = null;

	/// <summary>
	/// Paths for Transform.Find relative to this object; if the rig hierarchy differs, Find returns
	/// null and SetData throws when it reads gameObject from the right-hand result.
	/// </summary>
	private const string	m_LeftHandBone = "Center/DCver2/DCver2 Pelvis/DCver2 Spine/DCver2 Spine1/DCver2 Spine2/DCver2 Spine3/DCver2 Neck/DCver2 L Clavicle/DCver2 L UpperArm/DCver2 L Forearm/DCver2 L Hand";
	private const string	m_RightHandBone = "Center/DCver2/DCver2 Pelvis/DCver2 Spine/DCver2 Spine1/DCver2 Spine2/DCver2 Spine3/DCver2 Neck/DCver2 R Clavicle/DCver2 R UpperArm/DCver2 R Forearm/DCver2 R Hand";

	private float		m_lookAtWeight;

	#region TEST CODE
	private static int	testMaguRatio = 0;
	#endregion TEST CODE



	protected override void Quit()
	{
		base.Quit();
	}	
	protected override void Loop()
	{
		base.Loop();
	}	
	
	protected override void Init()
	{
		base.Init();
		
	}
	protected override void Open()
	{
		base.Open();
		Init_Ani();

		// Cached after Init_Ani, so Set_Pitching, EmotionAniPlay and ThrowBall depend on Open
		// having run.
		m_tootaMgr = TootaManager.GetInstance();
	}

	public void	SetData()
	{
		// One prefab is instantiated twice: the left-hand copy is the ball shown in the glove, the
		// right-hand copy the ball held for the throw; each gets a fixed local offset on its bone
		// and a scale of 1.5.
		Object baseBall = BaseSingleton<LoadingManager>.GetInstance().LoadAtPath( "Ingame/01.Prefabs/PitcherBall" ) as GameObject;
		GameObject gloveBall = Instantiate(baseBall) as GameObject;
		GameObject pitchBall = Instantiate(baseBall) as GameObject;
		
		Transform glovetf = gloveBall.transform;
		Transform pitchtf = pitchBall.transform;
		
		glovetf.parent = this.transform.Find( m_LeftHandBone );
		pitchtf.parent = this.transform.Find( m_RightHandBone );

		glovetf.localPosition = new Vector3( -0.124f,0.165f,-0.018f );
		glovetf.localRotation = Quaternion.identity;
		glovetf.localScale = Vector3.one * 1.5f;

		pitchtf.localPosition = new Vector3( -0.081f, 0.111f, 0.015f );
		pitchtf.localRotation = Quaternion.identity;
		pitchtf.localScale = Vector3.one * 1.5f;
		
		m_pitchingHandObject = this.transform.Find( m_RightHandBone ).gameObject;
		m_ballObjectInGlove = gloveBall;
		m_ballObjectInPitHand = pitchBall;
		
		// Pitch data is regenerated last, after the ball objects exist.
		SetPitData();
	}

	public void 	SetPitData()
	{
		// Cleared first so a repeated call replaces the set instead of appending to it.
		m_pitData.Clear();

		// Zone indices 0 to 8 of a 3x3 grid; each pick removes its index, so the PitMaxNum (5)
		// pitches land in five different zones.
		List<int> posList = new List<int>();
		for( int i = 0; i < 9; ++i )
		{
			posList.Add( i );
		}

		for( int i = 0; i < SelectPitchingControl.PitMaxNum; ++i )
		{
			PitData pitData = new PitData();

			// 구종 세팅
			pitData.m_type = Random.Range( 0, 5 );

			// 존 세팅
			pitData.m_pos = GetPitchingPos( posList );

			m_pitData.Add( pitData );
		}

		posList.Clear();
		posList = null;
	}

	/// <summary>
	/// Picks and removes a random zone index, so the caller's list shrinks by one per call and must
	/// hold at least one index.
	/// </summary>
	private Vector3 GetPitchingPos( List<int> _posList )
	{
		Vector3 pitPos = Vector3.zero;
		Vector3 centerPos = TootaManager.GetInstance().m_strikeZoneObject.transform.position;
		int i = Random.Range( 0, _posList.Count );
		int tagPos = _posList[i];
		_posList.RemoveAt( i );

		// Column is tagPos % 3 and row tagPos / 3, spaced 0.4 around the strike-zone centre, row 0
		// on top, with up to 0.1 jitter per axis; e.g. tagPos 5 gives column 2, row 1, so x = -0.4
		// + 0.8 = 0.4 and y = 0.4 - 0.4 = 0 before jitter.
		pitPos = centerPos + new Vector3( -0.4f + tagPos % 3 * 0.4f + Random.Range( -0.1f, 0.1f ), 0.4f + -(tagPos / 3 * 0.4f) + Random.Range( -0.1f, 0.1f ), 0.0f );

		return pitPos;
	}
	
	#region 모션
	public void		Init_Ani()
	{	
		// Clearing m_aniPlay here is what lets Set_Pitching start the next wind-up; the glove ball
		// is shown and the hand ball hidden.
		m_aniPlay = false;	
		PlayAnimation("Idle");
		PitcherBallHideViewControl( PITCHERBALLCONTROL_CURRENTSTATE.PITCHERBALLCONTROL_CURRENTSTATE_GLOVE);
	}

	public void		PlayAnimation(string _animName)
	{
		m_animator.Play(_animName);
	}

	
	public void		Set_Pitching( short _tempBallType )
	{

		// Repeated calls during a wind-up neither restart the animation nor overwrite
		// m_tempBallType.
		if( !m_aniPlay )
		{
			m_aniPlay = true;
			m_tempBallType = _tempBallType;

			if( m_tootaMgr.IsAttack() )
			{
				PlayAnimation("Pitching");
				#region TEST CODE
				TootaManager.GetInstance().maguTest = false;
				#endregion TEST CODE
			}
			else
			{
				PlayAnimation("Pitching");
				#region TEST CODE
				TootaManager.GetInstance().maguTest = false;
				#endregion TEST CODE
			}

			PlayManager.GetInstance().m_defenceMgr.StartWindUp();
		}
		
		// 포수 위치 참조값 셋
		if( !m_tootaMgr.IsAttack() )
		{
			m_tootaMgr.m_defenceMgr.m_fielder.m_stFielder[1].fam.SetCatchingController( m_tootaMgr.m_tootaBallControl.m_endPosition - m_tootaMgr.m_tootaBallControl.m_StrikeCenterPosition );
		}
	}

	public void 	EmotionAniPlay()
	{
		if( m_tootaMgr.IsAttack() )
		{
			// When attacking, the joy animation needs two or more strikes and a passing
			// Common.RandRatio(50.0f) check; when defending it always plays.
			if( GameManager.GetInstance().m_strikeCount >= 2 && Common.RandRatio( 50.0f ) )
			{
				PlayAnimation("Emotion_Joy");
			}
		}
		else
		{
			PlayAnimation("Emotion_Joy");
		}
	}

	public void SetMaguFadeOut()
	{
		#region TEST CODE
		PitchingStartMagu();
		#endregion TEST CODE
	}
	public void PitchingStartMagu()
	{
		PlayAnimation("PitchingMagu");
	}
	
	#endregion
	
	#region 이벤트


	/// <summary>
	/// Order matters: the ball is launched, both pitcher-held balls are hidden so the ball does not
	/// appear twice, then the state moves to TS_HITTING, which OnAnimatorIK checks.
	/// </summary>
	public void PitchingEvent()
	{
		ThrowBall();
		PitcherBallHideViewControl( PITCHERBALLCONTROL_CURRENTSTATE.PITCHERBALLCONTROL_CURRENTSTATE_NONE );

		m_tootaMgr.SetTootaState( GEnum.TOOTA_STATE.TS_HITTING );
	}
	public void	ThrowBall()
	{
		m_tootaMgr.m_tootaBallTrans.gameObject.SetActive( true );	// 볼 활성화
		
		m_tootaMgr.m_tootaUIMgr.SetIndicator(m_tootaMgr.m_tootaBallControl.m_endPosition );	//카메라 엔드좌표 세팅
		m_tootaMgr.m_tootaUIMgr.ShowIndicator();

		// Power pitches get the MaguPitching sound here and MakeBallEffect below.
		if( m_tootaMgr.m_bPitTypePower )
		{
			BaseSingleton<UIManager>.GetInstance().soundM.PlaySound( eSOUND_CATEGORY.EFFECT, "MaguPitching", false, false, true );
		}
		else
		{
			BaseSingleton<UIManager>.GetInstance().soundM.PlaySound( eSOUND_CATEGORY.EFFECT, "Pitching", false, false, true );
		}

		m_tootaMgr.m_tootaBallControl.m_hitFlag	= false; //공의 히트상태 셋->히트하면 하지마라 false면 날아간다
		// m_tempBallType was stored by Set_Pitching when the wind-up began.
		m_tootaMgr.m_tootaBallControl.SetBallTween(m_tempBallType);

		m_tootaMgr.m_hitterControl.Set_BeforeSwing();

		if( m_tootaMgr.m_bPitTypePower )
		{
			m_tootaMgr.m_tootaBallControl.MakeBallEffect();			// 마구 이펙트 생성
		}

		// 투구타입 보너스.
		if( m_tootaMgr.IsAttack() == false && m_tootaMgr.m_bPitTypePower == false )
		{
			m_tootaMgr.m_tootaUIMgr.m_skillGauegeUI.AddGauge( 5 );
		}
	}
	
	#endregion
	
	public void PitcherBallHideViewControl( PITCHERBALLCONTROL_CURRENTSTATE _state )
	{
		switch( _state )
		{
		case PITCHERBALLCONTROL_CURRENTSTATE.PITCHERBALLCONTROL_CURRENTSTATE_NONE:
			PitcherBallHideViewControl_InGlove( false );
			PitcherBallHideViewControl_InPitHand( false );
			break;
		case PITCHERBALLCONTROL_CURRENTSTATE.PITCHERBALLCONTROL_CURRENTSTATE_GLOVE:
			PitcherBallHideViewControl_InGlove( true );
			PitcherBallHideViewControl_InPitHand( false );
			break;
		case PITCHERBALLCONTROL_CURRENTSTATE.PITCHERBALLCONTROL_CURRENTSTATE_HAND:
			PitcherBallHideViewControl_InGlove( false );
			PitcherBallHideViewControl_InPitHand( true );
			break;
		}
	}

	public void BallCurrentStateEvent()
	{
		PitcherBallHideViewControl( PITCHERBALLCONTROL_CURRENTSTATE.PITCHERBALLCONTROL_CURRENTSTATE_HAND );
	}

	public void PitcherBallHideViewControl_InGlove( bool _switch )
	{
		// Compares first so SetActive is called only on a real change.
		if( m_ballObjectInGlove.activeSelf != _switch )
		{
			m_ballObjectInGlove.SetActive( _switch );
		}
	}
	public void PitcherBallHideViewControl_InPitHand( bool _switch )
	{
		if( m_ballObjectInPitHand.activeSelf != _switch )
		{
			m_ballObjectInPitHand.SetActive( _switch );
		}
	}

	/// <summary>
	/// Unity calls this in the Animator IK pass; while hitting and after the ball is hit, the head
	/// turns toward the ball at weight 0.7, otherwise nothing is set for the pass.
	/// </summary>
	private void OnAnimatorIK(int layer)
	{
		if( (TootaManager.GetInstance().nowState == GEnum.TOOTA_STATE.TS_HITTING) && (TootaManager.GetInstance().m_tootaBallControl.m_bHittingBall == true) )
		{
			m_lookAtWeight = 0.7f;
			m_animator.SetLookAtWeight( m_lookAtWeight );
			m_animator.SetLookAtPosition( TootaManager.GetInstance().m_tootaBallTrans.position );
		}
	}
}
