/*
 * Owns the in-game cameras and two effects run from LateUpdate. The shake jitters a parent
 * object's local position around a saved rest pose, then restores the pose and its visibility when
 * time runs out. The switch effect flies an effect camera from the main camera's pose to a close
 * view of a character and back. It cross-fades through a render texture shown on an NGUI texture
 * and times itself with unscaled time. Init must run first: it sets the static instance, caches
 * the camera transforms and builds the fade UI that Quit destroys.
 */
using UnityEngine;

public class IngameCameraM : BaseContainer
{
  static IngameCameraM           _instance = null;
  
  [SerializeField]
  Camera                         _MainCamera;
  public Camera                  mainCamera   { get { return _MainCamera; } }
  
  [SerializeField]
  Camera                         _EffCamera;
  private Transform              _MainCTrans;
  private Transform              _EffCTrans;
  public Camera                  effCamera    { get { return _EffCamera; } }
  
  [SerializeField]
  Camera                         _RenderCamera;
  public Camera                  renderCamera { get { return _RenderCamera; } }
  const int                      mainDepth    = -1;

  #region for Shake
  private bool                   m_UnScaleAni      = false;

  private byte                   m_shakeType       = 0x00; // 0 : global, 1 : vertical, 2 : horizon
  GameObject                     m_ParentObject    = null;
  Vector3                        m_OriginalPos;
  EventDelegate                  m_ShakingEnd      = null;

  private float                  m_DecreaseFactor  = 1f;
  private float                  m_ShakeTime       = 0f;
  private float                  m_PreShakeTime    = 0f;
  private float                  m_ShakeAmount     = 0f;
  private bool                   m_ShakeStart      = false;
  bool                           m_bLoop           = false;
  #endregion
  
  
  
  
  protected override void Init()
  {
    base.Init();
    _instance = this;
    _MainCTrans = _MainCamera.transform;
    _EffCTrans = _EffCamera.transform;
    
    FadeInit();
  }
  
  
  protected override void Quit()
  {
    base.Quit();
    StopAllCoroutines();
    Destroy(_fadeUIObject);
    Destroy(_renderTex);
  }
  
  
  
  
  public static IngameCameraM GetInstance()
  {
    return _instance;
  }
  
  
  
  
  void LateUpdate()
  {
    ShakingLateUpdate();
    LerpLateUpdate();



    // M and N start and end the switch effect on the pitcher over 0.8 s.
    if (Input.GetKeyDown(KeyCode.M))
      SetSwitchCamEffect(0.8f, true, TootaManager.GetInstance().m_pitcherTrans);

    if (Input.GetKeyDown(KeyCode.N))
      SetSwitchCamEffect(0.8f, false, TootaManager.GetInstance().m_pitcherTrans);
  }
  
  

  
  
  #region For Shake
  bool m_InitVisivle = true;
  /// <summary>
  /// Rest position and initial visibility are captured only when the parent changes, so
  /// re-initialising with the same object keeps the first ones; shake state and unscaled mode are
  /// reset, and endDelegate replaces any pending one.
  /// </summary>
  public void Initiallize(GameObject parentObject, EventDelegate endDelegate = null)
  {
    if (m_ParentObject == null || m_ParentObject != parentObject) {
      m_ParentObject = parentObject;
      m_OriginalPos = m_ParentObject.transform.localPosition;
      m_InitVisivle = parentObject.activeSelf;
    }

    m_ShakingEnd = endDelegate;

    m_DecreaseFactor = 1f;
    m_ShakeTime = 0f;
    m_PreShakeTime = 0f;
    m_ShakeAmount = 0f;
    m_ShakeStart = false;

    m_UnScaleAni = false;
  }

  /// <summary>
  /// Makes the parent visible and shakes for duration seconds, or until ShakeEnd when bLoop is set;
  /// a new call while shaking restarts the timer with the new amount.
  /// </summary>
  public void ShakeStart(float amount, float duration, byte shakeType, bool bLoop = false)
  {
    m_ParentObject.SetActive(true);
    // A shake still running keeps its rest pose; its offset position is not one.
    if (!m_ShakeStart)
      m_OriginalPos = m_ParentObject.transform.localPosition;
    m_ShakeAmount = amount;
    m_ShakeTime = duration;
    m_PreShakeTime = 0f;

    m_bLoop = bLoop;
    m_shakeType = shakeType;
    m_ShakeStart = true;
  }

  /// <summary>
  /// Only clears looping; the shake then stops on the next frame where its timer is not above zero.
  /// </summary>
  public void ShakeEnd()
  {
    m_bLoop = false;
  }
  
  private void ShakingLateUpdate()
  {
    if (m_ShakeStart)
    {
      if (m_ShakeTime > 0f || m_bLoop)
      {
        // A new offset is drawn only when the timer moved, so with a zero delta time the position
        // holds still instead of jittering.
        if (m_PreShakeTime != m_ShakeTime)
        {
          m_PreShakeTime = m_ShakeTime;
          UpdateShakePosition();
        }
        m_ShakeTime -= GetDeltaTime() * m_DecreaseFactor;
      }
      else
      {
        // Ending restores the rest position and original visibility, then runs the end delegate
        // once and drops it.
        m_ShakeTime = 0f;
        m_ShakeStart = false;
        m_ParentObject.transform.localPosition = m_OriginalPos;
        m_ParentObject.SetActive(m_InitVisivle);

        if (m_ShakingEnd != null)
        {
          m_ShakingEnd.Execute();
          m_ShakingEnd = null;
        }
      }
    }    
  }

  private void UpdateShakePosition()
  {
    Vector3 tempNewPosition = Vector3.zero;
    // The offset lies within a sphere of radius amount × 0.1, so amount 2 moves at most 0.2 units.
    tempNewPosition = m_OriginalPos + Random.insideUnitSphere * m_ShakeAmount * 0.1f;

    // Type 1 keeps the rest x, type 2 keeps the rest y; unknown types are reset to 0 and move on
    // all axes.
    switch (m_shakeType)
    {
      case 0x00:
        m_ParentObject.transform.localPosition = tempNewPosition;
        break;
      case 0x01:
        Vector3 tempVerticalNewPosition = Vector3.zero;
        tempVerticalNewPosition = new Vector3(m_OriginalPos.x, tempNewPosition.y, tempNewPosition.z);
        m_ParentObject.transform.localPosition = tempVerticalNewPosition;
        break;
      case 0x02:
        Vector3 tempHorizonNewPosition = Vector3.zero;
        tempHorizonNewPosition = new Vector3(tempNewPosition.x, m_OriginalPos.y, tempNewPosition.z);
        m_ParentObject.transform.localPosition = tempHorizonNewPosition;
        break;
      default:
        m_shakeType = 0x00;
        m_ParentObject.transform.localPosition = tempNewPosition;
        break;
    }
  }
  
  private float GetDeltaTime()
  {
    float returnValue = 0f;
    
    if(m_UnScaleAni == false)
      returnValue = Time.deltaTime;
    else
      returnValue = Time.unscaledDeltaTime;
    
    return returnValue;
  }
  
  
  
  #endregion
  
  
  
  
  #region for FadeInOut
  RenderTexture         _renderTex;
  GameObject            _fadeUIObject;
  UITexture             _fadeUITexture;

  void FadeInit() {
    // Target for the render camera during a switch, shown by the fade texture; released in Quit.
    _renderTex    = new RenderTexture(1024, 1024, 24);
    _fadeUIObject = Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadUI("Etc", "IngameFadeUI"));
    BaseSingleton<UIManager>.GetInstance().SetParent(_fadeUIObject.transform);
    _fadeUITexture = _fadeUIObject.transform.Find("FadeTexture").GetComponent<UITexture>();    

    _fadeUIObject.SetActive(false);
  }
  #endregion
  
  
  
  /// <summary>
  /// IsSwitching is true while a transition runs; IsSwitchStart tells whether the last switch went
  /// to the effect view.
  /// </summary>
  public bool IsSwitching { get { return b_switchAction; } }
  public bool IsSwitchStart { get { return b_switchStart; } }

  #region for Start
  Vector3        _SrcPos, _DesPos, _CharCenterPos, _DegreeGab;
  Quaternion     _DesQ, _SrcQ;
  Transform      _TargetChar;
  float          _switchPassedTime, _switchActionTime, _effCameraFv;
  bool           b_switchAction, b_switchStart;

  const float    _rotateDistance       = 6;
  const float    _effCamDistanceFromChar = 4;

  /// <summary>
  /// Ignored while a transition runs or when already in the requested direction. Starting saves the
  /// main camera's pose and field of view for the return, so a return needs a prior start; it also
  /// moves the character to EffectLayer and hides the TootaManager's UI.
  /// </summary>
  public void        SetSwitchCamEffect ( float _time, bool b_start, Transform _EffCharTrans ) {
    if ( b_switchAction ) return;
    if ( b_switchStart == b_start ) return;

    b_switchStart = b_start;
    TimeScaleManager.SetTimeScaleType(TimeScaleManager.SCALETYPE.EFFECTCAM);
    TimeScaleManager.SetTimeScaleValue(TimeScaleManager.SCALETYPE.EFFECTCAM, 0);

    if (b_switchStart) {
      _EffCamera.fieldOfView = 70;
        // The effect camera sits 4 units in front of the character at height 3 and looks at its
        // centre at height 1.2; a character at the origin facing +z puts it at (0, 3, 4).
        Vector3 tempPosition = _EffCharTrans.position + (_EffCharTrans.forward * _effCamDistanceFromChar);
        tempPosition.y = 3;
        _EffCTrans.position = tempPosition;

        _CharCenterPos = _EffCharTrans.position;
        _CharCenterPos.y = 1.2f;
        _EffCTrans.LookAt( _CharCenterPos );
        Debug.Log( _EffCTrans.position );
      
        _MainCamera.enabled = false;
      _mainCameraData.pos = _MainCTrans.position;
      _mainCameraData.rotation = _MainCTrans.rotation;
      _mainCameraData.fv = _MainCamera.fieldOfView;
      // The main camera is briefly turned to the character to read that look rotation, then put
      // back; _DegreeGab is the signed per-axis angle from the look rotation to the original one.
      _MainCTrans.LookAt( _CharCenterPos );
      _mainCameraData.lookRotation = _MainCTrans.rotation;
      _MainCTrans.rotation = _mainCameraData.rotation;
      _DegreeGab.Set( Mathf.DeltaAngle(_mainCameraData.lookRotation.eulerAngles.x, _mainCameraData.rotation.eulerAngles.x), Mathf.DeltaAngle(_mainCameraData.lookRotation.eulerAngles.y, _mainCameraData.rotation.eulerAngles.y), Mathf.DeltaAngle(_mainCameraData.lookRotation.eulerAngles.z, _mainCameraData.rotation.eulerAngles.z) );
      _effCameraFv = _EffCamera.fieldOfView;
      _SrcPos = _mainCameraData.pos;
      _SrcQ = _mainCameraData.rotation;
      _DesPos = _EffCTrans.position;
      _DesQ = _EffCTrans.rotation;
      _TargetChar = _EffCharTrans;
      NGUITools.SetChildLayer( _EffCharTrans, LayerMask.NameToLayer("EffectLayer") );
      _fadeUITexture.alpha = 0;
      TootaManager.GetInstance().m_tootaUIMgr.gameObject.SetActive(false);
      
    } else {
      _SrcPos = _EffCTrans.position;
      _SrcQ = _EffCTrans.rotation;
      _DesPos = _mainCameraData.pos;
      _DesQ = _mainCameraData.rotation;
      _fadeUITexture.alpha = 1;
    }
    
    
    _EffCamera.enabled = true;
    _RenderCamera.enabled = true;

    // eff카메라는 플레이어캐릭터 레이어를 제외하고 모두 찍어야함
    _EffCamera.cullingMask = (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("EffectLayer"));    
    _RenderCamera.depth = -2;
    _RenderCamera.targetTexture = _renderTex;
    _fadeUITexture.mainTexture = _renderTex;
    _fadeUIObject.SetActive(true);
    
    
    _EffCTrans.position = _SrcPos;
    _EffCTrans.rotation = _SrcQ;
    _switchActionTime = _time;
    _switchPassedTime = 0;
    b_switchAction = true;
  }
  #endregion

  
  #region for Rotate
  /// <summary>
  /// Moves the effect camera each frame along r = passed / total time. When time is up it finishes
  /// the switch but still runs one last frame with r = 1, leaving the camera at the destination.
  /// </summary>
  void LerpLateUpdate()
  {
    if (!b_switchAction) return;


    // 진행시간 추가
    if (_switchPassedTime < _switchActionTime) {
      _switchPassedTime += Time.unscaledDeltaTime;
    } else {
      // On the way back, control returns to the main camera and the character to Default; on the
      // way in, the effect camera keeps only EffectLayer.
      TimeScaleManager.EndTimeScaleType(TimeScaleManager.SCALETYPE.EFFECTCAM);

      _switchPassedTime = _switchActionTime;
      b_switchAction = false;

      if (!b_switchStart) {
        _MainCamera.enabled = true;
        _EffCamera.enabled = false;
        NGUITools.SetChildLayer( _TargetChar, LayerMask.NameToLayer("Default") );
        TootaManager.GetInstance().m_tootaUIMgr.gameObject.SetActive(true);
      } else {
        _EffCamera.cullingMask = (1 << LayerMask.NameToLayer("EffectLayer"));
      }

      _RenderCamera.enabled = false;
      _RenderCamera.targetTexture = null;
      _fadeUIObject.SetActive(false);
    }
    

    float r = _switchPassedTime / _switchActionTime;

    if ( b_switchStart ) {
      // The path bows sideways: the travel vector (dx, dy, dz) is turned to (dz, dy, -dx), then
      // scaled to 6 and by sin(rπ). From (0,3,-10) to (0,3,4) this gives (6,0,0), so at r = 0.5
      // the camera is at (6,3,-3), and it lies on the straight line at r = 0 and 1.
      Vector3 addPos = _DesPos - _SrcPos;
      addPos.Set( addPos.z, addPos.y, -addPos.x );
      addPos = addPos.normalized * _rotateDistance;
      addPos = addPos * Mathf.Sin(r * Mathf.PI);    
      
      _EffCTrans.position = Vector3.Lerp( _SrcPos, _DesPos, r ) + addPos;
      _EffCTrans.LookAt( _CharCenterPos );
      // After looking at the character, the saved angle gap is added back scaled by 1 - r, so the
      // view starts near the main camera's angle and ends looking straight at the character.
      _EffCTrans.Rotate( _DegreeGab * (1-r) );
    } else {
      Vector3 addPos = _DesPos - _SrcPos;
      addPos.Set( addPos.z, addPos.y, -addPos.x );
      addPos = addPos.normalized * _rotateDistance;
      addPos = addPos * Mathf.Sin(r * Mathf.PI);

      _EffCTrans.position = Vector3.Lerp( _SrcPos, _DesPos, r ) + addPos;
      _EffCTrans.LookAt( _CharCenterPos );
      _EffCTrans.Rotate( _DegreeGab * (r) );
    }
    
    
    // Going in, the fade alpha rises from 0 to 1 and the field of view moves from the main
    // camera's to the effect camera's 70; returning reverses both.
    if ( b_switchStart ) {
      _fadeUITexture.alpha = r;
      _EffCamera.fieldOfView = Mathf.Lerp( _mainCameraData.fv, _effCameraFv, r );
      _RenderCamera.fieldOfView = Mathf.Lerp( _mainCameraData.fv, _effCameraFv, r );
    } else {
      _fadeUITexture.alpha = 1-r;
      _EffCamera.fieldOfView = Mathf.Lerp( _effCameraFv, _mainCameraData.fv, r );
      _RenderCamera.fieldOfView = Mathf.Lerp( _effCameraFv, _mainCameraData.fv, r );
    }
  }
  #endregion

  /// <summary>
  /// Main camera pose and field of view saved when a switch starts and used as the return target.
  /// </summary>
  CameraInfo             _mainCameraData = new CameraInfo();
}
