/*
 * Forwards string-encoded shake requests to the IngameCameraM shake, applied to the main camera,
 * or to the first camera found when none is tagged main.
 */
using System.Globalization;
using UnityEngine;

public class CameraAnimationEvent : MonoBehaviour {
  private byte            m_shakeType       = 0x00;
  private float           m_shakeDuration   = 0f;
  private float           m_shakeAmount     = 0f;
  private Camera          m_camera          = null;
  private IngameCameraM   m_shake           = null;
  
  void Start () {
    m_camera = FindCamera();
    m_shake = IngameCameraM.GetInstance();
    m_shake.Initiallize(m_camera.gameObject);
  }
  
  
  Camera FindCamera()
  {
    Camera returnValue = Camera.main;
    
    if(returnValue == null)
    {
      Camera[] foundCameraArr = FindObjectsOfType<Camera>();
      if(foundCameraArr.Length > 0)
        returnValue = foundCameraArr[0];
    }
    
    return returnValue;
  }
  
  

  /// <summary>
  /// Expects "amount,duration,type" in invariant culture, e.g. "2.5,0.3,1" shakes by 2.5 for 0.3 s
  /// with type 1; fewer than three fields does nothing, and extra fields are ignored.
  /// </summary>
  private void SetCameraShakeEvent(string textValue)
  {
    string[] splitedTextArr = textValue.Split(',');
    if(splitedTextArr.Length < 3)
      return;
    
    m_shakeAmount     = float.Parse(splitedTextArr[0], CultureInfo.InvariantCulture);
    m_shakeDuration   = float.Parse(splitedTextArr[1], CultureInfo.InvariantCulture);
    m_shakeType       = byte.Parse(splitedTextArr[2]);
    
    m_shake.ShakeStart(m_shakeAmount, m_shakeDuration, m_shakeType);
  }
}
