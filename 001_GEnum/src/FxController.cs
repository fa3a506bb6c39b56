/*
 * Builds this object's effect list from the FxManager's default effect data and spawns entries by
 * name. Awake converts each data entry into an FxInfo bound to a transform under this object and
 * keeps only names not already listed. It then registers every listed prefab with the manager, and
 * OnDestroy unregisters them. SetFxEvent spawns each entry whose name matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class FxController : MonoBehaviour
{
  #region Variables
  private FxManager m_fxManager;
  public List<FxInfo> m_fxLists = new List<FxInfo>();
  #endregion Variables
  
  /// <summary>
  /// 초기화
  /// </summary>
  void Awake()
  {
    InitData();
  }
  
  /// <summary>
  /// Private methods
  /// </summary>
  void InitData()
  {
    m_fxManager = FindObjectOfType<FxManager>();
    FxDataForJson _fxData = m_fxManager.GetDefaultEffectInfo();
    if (m_fxLists != null)
    {
      for (int nFx = 0; nFx < _fxData.data.Length; nFx++)
      {
        FxInfo fxInfo = ConvertDefaultFxData(_fxData.data[nFx]);
        // Names already in the list, including entries set in the serialized list, win; later data
        // with the same name is dropped.
        if (CompareFxName(fxInfo.m_name))
        {
          m_fxLists.Add(fxInfo);
        }
      }
      for (int i = 0 ; i < m_fxLists.Count ; i++)
      {
        // Registers every non-null entry, serialized ones included.
        if(m_fxLists[i] != null)
          m_fxManager.AddFxInfo(m_fxLists[i].m_prefab);
      }
    }
  }

  void OnDestroy()
  {
    if (m_fxLists != null)
    {
      for (int i = 0 ; i < m_fxLists.Count ; i++)
      {
        m_fxManager.RemoveFxInfo(m_fxLists[i].m_prefab);
      }
    }
  }
  #region Events
  void SetFxEvent(string v_name)
  {
    if (string.IsNullOrEmpty(v_name))
      return;

    if (m_fxLists == null)
      return;

    for (int i = 0; i < m_fxLists.Count; i++)
    {
      // Spawns every entry with that name, passing this transform.
      if (m_fxLists[i] != null && m_fxLists[i].m_name == v_name)
      {
        SpawnFx(m_fxLists[i]);
      }
    }
  }
  #endregion Events
  #region Private_methods
  /// <summary>
  /// Fx를 등록한
  /// </summary>
  void SpawnFx(FxInfo v_item)
  {
    if (m_fxManager == null)
      return;

    m_fxManager.SpawnFx(v_item, transform, null);
  }
  /// <summary>
  /// default이펙트에 프리팹을 읽어온다
  /// </summary>
  FxInfo ConvertDefaultFxData(FxData fxData)
  {
    FxInfo fx = new FxInfo();
    fx.m_name = fxData.m_name;
    fx.m_prefab = fxData.m_prefab;
    fx.m_lifeTime = fxData.m_lifeTime;
    // Scale and axis types are stored as numbers in the data and cast to FxInfo's enums.
    fx.m_scaleType = (FxInfo.eScaleType)fxData.m_scaleType;
    fx.m_scaleFactor = fxData.m_scaleFactor;
    fx.m_attach = fxData.m_attach;
    // fxData.m_link is resolved below this transform; with no match the effect has no link object.
    Transform linkTrans = Common.GetBoneTrans(transform, fxData.m_link);
    if (linkTrans != null)
    {
      fx.m_link = linkTrans.gameObject;
    }
    else
    {
      fx.m_link = null;
    }
    fx.m_axisType = (FxInfo.eAxisType)fxData.m_axisType;
    fx.m_offPos = fxData.m_offPos;
    fx.m_offRot = fxData.m_offRot;
    fx.m_poolCount = fxData.m_poolCount;
    return fx;
  }
  /// <summary>
  /// 리스트에 등록된 이펙트 이름중 중복된 이름이 있는지 검사한다
  /// </summary>
  bool CompareFxName(string fxName)
  {
    // Returns true when the name is absent, meaning the entry may be added.
    bool isValid = true;
    for (int i = 0; i < m_fxLists.Count; i++)
    {
      if (m_fxLists[i].m_name == fxName)
      {
        isValid = false;
        break;
      }
    }
    return isValid;
  }
  #endregion Private_methods

}
