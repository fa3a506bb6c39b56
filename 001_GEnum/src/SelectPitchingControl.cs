/*
 * Runs the pitch-selection minigame. SetButtons builds PitMaxNum cursor prefabs, CursorSetting
 * copies the pitcher's generated pitches onto them, and CurSettingAni flies each cursor out from
 * the strike-zone centre. Tapping a cursor starts PitCheck, which shrinks a ring every frame; the
 * next screen tap in Loop grades it and sends a miss to RePitching and a hit to StartPitching,
 * which hands the chosen position to TootaManager and hides this UI. CursorSetting maps cursor i
 * to m_pitData[i]. The flags b_curSetting, b_pitCheck and b_result block clicks while cursors
 * animate, a timing check runs or a result shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cached parts of one cursor prefab; m_type -1 marks a cursor with no pitch, and m_pos is the
/// world target copied from PitData.
/// </summary>
public class PitchingCursorInfo
{
	public int			m_type = 0;
	public Transform	m_transCursor = null;
	public TweenScale	m_ZoneScale = null;
	public UISprite		m_ZonePerpect = null;
	public UISprite		m_ZoneCheck = null;
	public UISprite		m_ZonePit = null;
	public BoxCollider	m_Collider = null;
	public TweenAlpha	m_LabelAlpha = null;
	public UILabel		m_LabelResult = null;
	public Vector3		m_pos = Vector3.zero;
}

public class SelectPitchingControl : UIButtonEvent
{
	public GameObject	m_objectPrefab = null;
	public GameObject	m_signButton = null;
	public List<PitchingCursorInfo> m_SelectPitchingCursorInfo = new List<PitchingCursorInfo>();
	
	private	bool			b_curSetting = false;
	private bool			b_pitCheck = false;
	private bool			b_result = false;
	private int				m_selectedPit = 0;

	private int				m_pitchingCursorCount = 0;

	/// <summary>
	/// Seconds of unscaled time each cursor takes to fly out in CurSettingAni.
	/// </summary>
	private const float		curAniTime = 0.1f;

	/// <summary>
	/// Side in UI pixels of the perfect zone and of the tap collider.
	/// </summary>
	private const int		baseCurSize = 70;

	/// <summary>
	/// checkInner widens the pit ring past the perfect zone (70 + 40 = 110); the check ring starts
	/// at checkCurSize and shrinks by checkFramePixel each frame.
	/// </summary>
	private const int		checkInner = 40;
	private const int		checkCurSize = 200;
	private const int		checkFramePixel = 2;


	/// <summary>
	/// Number of cursors built and pitches generated; it cannot exceed the nine grid zones
	/// SetPitData draws from without repeats.
	/// </summary>
	public const int		PitMaxNum = 5;

	private Coroutine		PitCheckCoroutine = null;

	/// <summary>
	/// Indexed by pitch type 0 to 4, the range of Random.Range(0, 5) in SetPitData.
	/// </summary>
	private string[] m_attributeName = { "ingame_bubble_small_red",
											"ingame_bubble_small_green",
											"ingame_bubble_small_blue",
											"ingame_bubble_small_yellow",
											"ingame_bubble_small_rainbow"
	};
	


	
	protected override void Init()
	{
		base.Init();
		SetButtons();
	}

	protected override void Open()
	{
		base.Open();
	}

	protected override void Loop()
	{
		base.Loop();

		if( Input.GetMouseButtonDown(0) )
		{
			// A tap counts only while PitCheck runs; the flag is cleared and the coroutine stopped
			// first so the ring freezes and PitCheck cannot also reach its own RePitching call.
			if( b_pitCheck)
			{
				b_pitCheck = false;

				if( PitCheckCoroutine != null )
					StopCoroutine( PitCheckCoroutine );

				// A ring still wider than the pit ring (110 px when the perfect zone is 70) is a
				// miss.
				if( m_SelectPitchingCursorInfo[m_selectedPit].m_ZoneCheck.width > m_SelectPitchingCursorInfo[m_selectedPit].m_ZonePit.width )
				{
					StartCoroutine( RePitching() );
				}
				else
				{
					StartCoroutine( StartPitching() );
				}
			}
		}
	}

	/// <summary>
	/// Shows Miss for one second, then rebuilds the cursors from the unchanged pitch list so the
	/// player can pick again.
	/// </summary>
	IEnumerator RePitching()
	{
		b_result = true;
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.text = "Miss!";
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.effectColor = Color.red;
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.alpha = 1.0f;
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelAlpha.enabled = false;

		yield return new WaitForSeconds(1.0f);

		CursorSetting();
		b_result = false;
	}

	IEnumerator StartPitching()
	{
		b_result = true;
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.alpha = 1.0f;
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelAlpha.enabled = false;
		
		int perpectSize = m_SelectPitchingCursorInfo[m_selectedPit].m_ZonePerpect.width;
		int checkSize = m_SelectPitchingCursorInfo[m_selectedPit].m_ZoneCheck.width;
		// Within 2 px of the perfect width is Perfect and snaps the ring to it, smaller is Nice,
		// larger up to the pit ring is Good; with a 70 px zone, 69 is Perfect, 50 is Nice and 90
		// is Good.
		if( checkSize <= perpectSize + 2 && checkSize >= perpectSize - 2 )
		{
			m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.text = "PerPect!";
			m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.effectColor = Color.blue;
			m_SelectPitchingCursorInfo[m_selectedPit].m_ZoneCheck.SetDimensions( perpectSize, perpectSize );
		}
		else if( checkSize < perpectSize )
		{
			m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.text = "Nice~";
			m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.effectColor = Color.green;
		}
		else
		{
			m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.text = "Good";
			m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.effectColor = Color.yellow;
		}

		yield return new WaitForSeconds(1.0f);

		// Removes the thrown pitch so the next CursorSetting shows only the rest; the cursor list
		// is not shifted, so the next line still reads the chosen cursor's position.
		TootaManager.GetInstance().m_pitcherControl.m_pitData.RemoveAt( m_selectedPit );	// 시작하는 데이터 삭제
		// Assigned before Set_PitchingBall; PitcherControl.ThrowBall and Set_Pitching read
		// m_endPosition later.
		TootaManager.GetInstance().m_tootaBallControl.m_endPosition = m_SelectPitchingCursorInfo[m_selectedPit].m_pos;
		TootaManager.GetInstance().SetMoveCameraWorking( 0.3f, 
				                                        TootaManager.GetInstance().m_posMoveCameraWorking_backup,
				                                        TootaManager.GetInstance().m_rotMoveCameraWorking_backup,
														string.Empty
				                                        );
		TootaManager.GetInstance().Set_PitchingBall();
		TootaManager.GetInstance().m_strikeZoneObject.SetActive( false );
		TootaManager.GetInstance().m_tootaUIMgr.SetPitchedBallInfo( "そっきゅう", GetAttributeName( m_SelectPitchingCursorInfo[m_selectedPit].m_type ) );
		
		b_result = false;

		m_GameOBJ.SetActive( false );
	}

	public override void OnClickButton(GameObject go, int index) 
	{
		// Clicks are ignored while cursors animate, a timing check runs or a result is on screen.
		if( b_curSetting )
		{
			return;
		}

		if( b_pitCheck )
		{
			return;
		}

		if( b_result )
		{
			return;
		}

		// 클릭한 버튼을 찾는다.
		for( int i = 0; i < m_SelectPitchingCursorInfo.Count; ++i )
		{
			// Matched by name; SetButtons gives each cursor a unique SelectCursor_n name.
			if( go.name.Equals( m_SelectPitchingCursorInfo[i].m_transCursor.gameObject.name ) )
			{
				// 구종 체크시작
				m_signButton.SetActive( false );
				// The sign button is hidden for the check so a reroll cannot start mid-check;
				// CursorSetting shows it again.
				PitCheckCoroutine = StartCoroutine( PitCheck( i ) );
				break;
			}
		}

		// The sign button rerolls every pitch and redraws the cursors.
		if( go == m_signButton )
		{
			TootaManager.GetInstance().m_pitcherControl.SetPitData();
			CursorSetting();
		}
	}

	IEnumerator PitCheck( int _idx )
	{
		b_pitCheck = true;
		m_selectedPit = _idx;

		m_SelectPitchingCursorInfo[m_selectedPit].m_ZoneScale.enabled = false;
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.text = "Touch Screen";
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelResult.effectColor = Color.gray;
		m_SelectPitchingCursorInfo[m_selectedPit].m_LabelAlpha.enabled = true;

		// 다른 커서는 끄고, 선택한 커서는 벤스 커서 크기로 
		for( int i = 0; i < m_SelectPitchingCursorInfo.Count; ++i )
		{
			if( i != _idx )
			{
				m_SelectPitchingCursorInfo[i].m_transCursor.gameObject.SetActive( false );
			}
			else
			{
				m_SelectPitchingCursorInfo[i].m_ZonePit.alpha = 1.0f;
				// Pit ring is the perfect size plus checkInner; the check ring starts at 200 px.
				m_SelectPitchingCursorInfo[i].m_ZonePit.SetDimensions( m_SelectPitchingCursorInfo[i].m_ZonePerpect.width + checkInner, m_SelectPitchingCursorInfo[i].m_ZonePerpect.height + checkInner );
				m_SelectPitchingCursorInfo[i].m_ZoneCheck.alpha = 1.0f;
				m_SelectPitchingCursorInfo[_idx].m_ZoneCheck.SetDimensions( checkCurSize, checkCurSize );
			}
		}

		int nowCurSize = checkCurSize;

		// Shrinking 2 px per frame, the ring reaches the 110 px pit ring after 45 frames and stops
		// at 20 px after 90; an untapped check then counts as a miss through RePitching.
		while( m_SelectPitchingCursorInfo[_idx].m_ZoneCheck.width > 20 )
		{
			nowCurSize -= checkFramePixel;
			m_SelectPitchingCursorInfo[_idx].m_ZoneCheck.SetDimensions( nowCurSize, nowCurSize );
			yield return null;
		}

		b_pitCheck = false;
		StartCoroutine(RePitching());
	}

	public void SelectPitchingCursor_Create()
	{
		// Activated first, since the coroutine CursorSetting starts cannot run on an inactive
		// GameObject.
		if( gameObject.activeSelf == false )
		{
			gameObject.SetActive(true);
		}

		// Count 0 means SetButtons has not run, so the cursors are made before CursorSetting uses
		// them, and Open is called after setting cursors.
		if( m_SelectPitchingCursorInfo == null ||  m_SelectPitchingCursorInfo.Count <= 0 )
		{
			m_SelectPitchingCursorInfo.Clear();
			SetButtons();
			CursorSetting();
			Open();
		}
		else
		{
			CursorSetting();
		}
	}

	public string GetAttributeName(int _index)
	{
		string name = string.Empty;
		// No range check: a type outside 0 to 4, such as the -1 of an empty cursor, throws.
		name = m_attributeName[_index];

		return name;
	}

	private void CursorSetting()
	{
		if( m_signButton.activeSelf == false )
		{
			m_signButton.SetActive(true);
		}

		PitchingCursorInfo cursorInfo = new PitchingCursorInfo();

		List<PitData> pitDatas = TootaManager.GetInstance().m_pitcherControl.m_pitData;
		// Once every pitch has been thrown, a fresh set is generated so there is always something
		// to show.
		if( pitDatas.Count == 0 )
		{
			TootaManager.GetInstance().m_pitcherControl.SetPitData();
			pitDatas = TootaManager.GetInstance().m_pitcherControl.m_pitData;
		}
		m_pitchingCursorCount = pitDatas.Count;

		// Each cursor is marked empty first, so those past the pitch count keep m_type -1 and
		// CurSettingAni skips them.
		for( int i = 0; i < m_SelectPitchingCursorInfo.Count; ++i )
		{
			m_SelectPitchingCursorInfo[i].m_type = -1;
		}

		// Assumes pitDatas.Count does not exceed the cursor count; both are sized by PitMaxNum.
		for( int i = 0; i < pitDatas.Count; ++i )
		{
			cursorInfo = m_SelectPitchingCursorInfo[i];
			m_SelectPitchingCursorInfo[i].m_transCursor.gameObject.SetActive( true );
			cursorInfo.m_type = pitDatas[i].m_type;
			cursorInfo.m_ZonePerpect.spriteName = GetAttributeName( pitDatas[i].m_type );
			cursorInfo.m_pos = pitDatas[i].m_pos;
			int size = baseCurSize;
			cursorInfo.m_ZonePerpect.SetDimensions( size, size );
			cursorInfo.m_ZoneCheck.alpha = 0.0f;
			cursorInfo.m_ZonePit.alpha = 0.0f;
			cursorInfo.m_ZoneScale.enabled = true;
			cursorInfo.m_LabelResult.text = string.Empty;
			cursorInfo.m_LabelAlpha.enabled = false;
			// The collider matches the 70 px perfect zone, so the tap area equals the visible
			// target.
			cursorInfo.m_Collider.size = new Vector3( size, size, 0 );
			// The world target is converted to UI space so the cursor sits over the pitch position
			// on screen.
			cursorInfo.m_transCursor.position = GetUIPos( cursorInfo.m_pos );
			cursorInfo.m_transCursor.gameObject.SetActive( true );
		}

		// Set before the coroutine starts so clicks are blocked at once.
		b_curSetting = true;
		StartCoroutine( CurSettingAni() );
	}

	IEnumerator CurSettingAni()
	{
		b_curSetting = true;
		float _nowCurAniTime = 0;
		// All cursors are hidden, then revealed one at a time.
		for( int i = 0; i < m_SelectPitchingCursorInfo.Count; ++i )
		{
			m_SelectPitchingCursorInfo[i].m_transCursor.gameObject.SetActive( false );
		}

		Vector3 _centerPos  = GetUIPos( TootaManager.GetInstance().m_strikeZoneObject.transform.position );
		Vector3 _ballPos = Vector3.zero;
		for( int i = 0; i < m_pitchingCursorCount; ++i )
		{
			if( m_SelectPitchingCursorInfo[i].m_type < 0 )
			{
				continue;
			}

			_nowCurAniTime = 0;
			m_SelectPitchingCursorInfo[i].m_transCursor.gameObject.SetActive( true );
			_ballPos = m_SelectPitchingCursorInfo[i].m_transCursor.position;
			// Each cursor lerps from the strike-zone centre to its own position and grows from
			// scale 0 over 0.1 s of unscaled time, so five cursors take at least 0.5 s; Lerp
			// clamps t on the last frame, but the scale is not clamped and is reset to one below.
			while ( _nowCurAniTime < curAniTime)
			{
				_nowCurAniTime += Time.unscaledDeltaTime;

				m_SelectPitchingCursorInfo[i].m_transCursor.position = Vector3.Lerp( _centerPos, _ballPos, _nowCurAniTime / curAniTime );
				m_SelectPitchingCursorInfo[i].m_transCursor.localScale = Vector3.one * ( _nowCurAniTime / curAniTime );
				yield return null;
			}
			m_SelectPitchingCursorInfo[i].m_transCursor.localScale = Vector3.one;
		}

		b_curSetting = false;
	}

	private void SetButtons()
	{
		Vector3 startPos = Vector3.zero;
		PitchingCursorInfo cursorInfo = new PitchingCursorInfo();

		GameObject pitCursor = null;
		// Each of the PitMaxNum copies is named SelectCursor_1 to SelectCursor_5 for
		// OnClickButton's lookup, has its child sprites, tweens, label and collider cached, and
		// starts empty; a second call appends another set.
		for( int i = 0; i < PitMaxNum; ++i )
		{
			cursorInfo = new PitchingCursorInfo();
			pitCursor = Common.LoadResource( m_objectPrefab, Vector3.zero );
			pitCursor.name = string.Format( "SelectCursor_{0}",(i+1).ToString() );
			pitCursor.transform.parent = transform;

			cursorInfo.m_transCursor = pitCursor.transform;
			cursorInfo.m_Collider = pitCursor.GetComponent<BoxCollider>();
			cursorInfo.m_ZonePerpect = pitCursor.transform.Find("Zone_Perpect").GetComponent<UISprite>();
			cursorInfo.m_ZoneCheck = pitCursor.transform.Find("Zone_Check").GetComponent<UISprite>();
			cursorInfo.m_ZonePit = pitCursor.transform.Find("Zone_Pit").GetComponent<UISprite>();
			cursorInfo.m_ZoneScale = pitCursor.transform.Find("Zone_Perpect").GetComponent<TweenScale>();
			cursorInfo.m_LabelAlpha = pitCursor.transform.Find("Label_Result").GetComponent<TweenAlpha>();
			cursorInfo.m_LabelResult = pitCursor.transform.Find("Label_Result").GetComponent<UILabel>();
			cursorInfo.m_type = -1;
			
			m_SelectPitchingCursorInfo.Add( cursorInfo );
		}

		AddButton();
	}
	public static Vector3 GetUIPos( Vector3 vec)
	{		
		// World point to screen through Camera.main, then screen back to world through the UI
		// camera; z is zeroed to keep the result on the UI plane.
		Vector3 dest = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(vec));		
		
		dest.z = 0;
		
		return dest;
	}	
}
