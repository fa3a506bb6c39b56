/*
 * Base class for game rule objects. Init hooks the UI manager's TCP, web and web-error packet
 * events to virtual handlers and caches the TootaManager, and Quit unhooks them. Each Loop tick
 * runs StateUpdate, which advances the timer that SetState resets.
 */
using UnityEngine;
using GEnum;

///<summary>
/// 게임룰 상속 받는 클래스
///</summary>
public class BaseRuleManager : BaseContainer
{
  protected TootaManager m_tootaMgr;

  protected TootaUIManager m_tootaUIMgr;
  /// <summary>
  /// Looked up lazily: if the current UI is not a TootaUIManager, the cast yields null and the
  /// lookup repeats on the next access.
  /// </summary>
  protected TootaUIManager tootaUIMgr {
    get {
      if(m_tootaUIMgr == null)
        m_tootaUIMgr = (BaseSingleton<UIManager>.GetInstance().currentUI as TootaUIManager);
      return m_tootaUIMgr;
    }
  }
  
  protected eGAMEMODE   m_nowMode;
  protected TOOTA_STATE m_nowState;
  protected float       m_statePassedTime;

  public eGAMEMODE       gameMode     { get { return m_nowMode; } set { m_nowMode = value; } }
  public TOOTA_STATE     nowState     { get { return m_nowState; } set { m_nowState = value; } }

  #region For BaseContainer
  protected override void Init()
  {
    nowState = TOOTA_STATE.TS_NONE;

    // TCP packets reach the int-id overload and web packets the string-url overload.
    BaseSingleton<UIManager>.GetInstance().m_onReceiveTCPPacket += OnReceivePacket;
    BaseSingleton<UIManager>.GetInstance().m_onReceiveWebPacket += OnReceivePacket;
    BaseSingleton<UIManager>.GetInstance().m_onReceiveWebErrorPacket += OnReceiveErrorPacket;

    if(m_tootaMgr == null)
      m_tootaMgr = TootaManager.GetInstance();
    
    base.Init();
  }
  
  
  
  /// <summary>
  /// Removes the same handlers Init added, so a quit rule gets no further packets.
  /// </summary>
  protected override void Quit()
  {
    BaseSingleton<UIManager>.GetInstance().m_onReceiveTCPPacket -= OnReceivePacket;
    BaseSingleton<UIManager>.GetInstance().m_onReceiveWebPacket -= OnReceivePacket;
    BaseSingleton<UIManager>.GetInstance().m_onReceiveWebErrorPacket -= OnReceiveErrorPacket;

    base.Quit();
  }
  
  
  
  public virtual void OnReceivePacket(int id, object data)
  {}
  public virtual void OnReceiveErrorPacket(string id, object data)
  {}
  public virtual void OnReceivePacket(string url, object data)
  {}
  
  
  
  protected override void Open()
  {
    base.Open();
  }
  
  
  
  protected override void Loop()
  {
    base.Loop();
    
    StateUpdate();
  }
  #endregion

  #region For State
  public virtual void SetState(TOOTA_STATE _state)
  {
    m_statePassedTime = 0f;
    nowState = _state;
  }

  protected virtual void StateUpdate()
  {
    // Counts seconds since the last SetState; subclasses compare it against their wait times.
    m_statePassedTime += Time.deltaTime;
  }
  #endregion

  /// <summary>
  /// Makes a new GameObject named after T, e.g. BaseBallBasic, and returns the T component added to
  /// it.
  /// </summary>
  public static T CreateRuleObject<T>() where T : BaseRuleManager
  {
    System.Type createClassType = typeof(T);
    GameObject newRuleObject = new GameObject();
    newRuleObject.name = createClassType.Name;
    return newRuleObject.AddComponent<T>();
  }
}
