/*
 * Loads effect prefabs by name into pools, places pooled effect instances around a target
 * transform, and returns them to their pool after a delay. AddFxInfo and RemoveFxInfo keep a count
 * per prefab key in m_fxInfoList and create or remove the matching JPoolManager pool. SpawnFx
 * takes an object that is either passed in or drawn from a registered pool. It then activates,
 * scales and places that object through TransformByAixs and starts the IDestroyFx coroutine. A key
 * must be added before SpawnFx can draw from its pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// FxManager
/// 소울 특화 FxManager,,
/// </summary>
public class FxManager : MonoBehaviour
{
    /// <summary>
    /// Filled on the first GetDefaultEffectInfo call and reused after that.
    /// </summary>
    FxDataForJson defaultData;
    [NonSerialized]
    public Component[] m_AniChildCompnentList;

    /// <summary>
    /// AddFxInfo searches these folders in order and the first one holding a prefab with the key's
    /// name wins, so a name found in two folders resolves to the earlier folder.
    /// </summary>
    string[] ResourcePath = new string[]
    {
        "EffectPrefabs/",
        "EffectPrefabs/InGame/",
        "EffectPrefabs/InGame/Effect_Character/",
        "EffectPrefabs/InGame/Effect_UI/",
        "EffectPrefabs/OutGame/"
    };

    /// <summary>
    /// Maps a prefab key to its loaded prefab and count; a key is here only while the pool that
    /// AddFxInfo created for it has not been removed by RemoveFxInfo or ClearFxInfo.
    /// </summary>
    Dictionary<string, FxListData> m_fxInfoList = new Dictionary<string, FxListData>();

    /// <summary>
    /// Returns null when neither fxGo nor a registered pool supplies an object; the FxObject
    /// returned is a new one built by InterSpawnEffect, not the one from InterCreateFxObj.
    /// </summary>
    public FxObject SpawnFx(FxInfo fx, Transform tr, GameObject fxGo)
    {
        FxObject fxObj = InterCreateFxObj(fx, fxGo);
        if (fxObj == null)
        {
            return null;
        }
        return InterSpawnEffect(fxObj, tr);
    }

    /// <summary>
    /// fx 정보 추가. 
    /// 
    /// </summary>
    /// <param name="key"> FxList에서 해당 fx를 찾을 수 있는 key값</param>
    public void AddFxInfo(string key)
    {
		// 리소스에서 찾아서 그 위치의 pool 만들기.
        if (m_fxInfoList.ContainsKey(key) == false)
        {
            // If no folder yields a GameObject, nothing is registered and later spawns for this
            // key get null.
            for (int i = 0; i < this.ResourcePath.Length; i++)
            {
                GameObject loadData = BaseSingleton<LoadingManager>.GetInstance().LoadAtPath(ResourcePath[i] + key) as GameObject;
                if (loadData != null)
                {
                    m_fxInfoList.Add(key, new FxListData(1, loadData));
                    // The pool is keyed by the same string that InterCreateFxObj later reads from
                    // FxInfo.m_prefab, so effect prefab names must match the key passed here.
                    JPoolManager.AddPool(key, loadData, 1);
                    break;
                }
            }
        }
        else
        {
            // Repeated adds only raise the count; the prefab is not reloaded and no second pool is
            // created.
            m_fxInfoList[key].refCnt++;
        }
    }

    /// <summary>
    /// fx 정보 삭제 
    /// 
    /// </summary>
    /// <param name="key"></param>
    public void RemoveFxInfo(string key)
    {
        if (m_fxInfoList.ContainsKey(key) == true)
        {
            m_fxInfoList[key].refCnt--;
            // The entry and its pool go only when the count reaches zero or below, so each
            // AddFxInfo needs a matching RemoveFxInfo; removing an unknown key does nothing.
            if (m_fxInfoList[key].refCnt <= 0)
            {
                m_fxInfoList.Remove(key);
                JPoolManager.RemovePool(key);
            }
        }
    }

    public void ClearFxInfo()
    {
        // Drops every pool whatever its count; the dictionary is cleared only after the loop,
        // since changing it inside foreach would throw.
        foreach (var pair in m_fxInfoList)
        {
            JPoolManager.RemovePool(pair.Key);
        }
        m_fxInfoList.Clear();
    }

    public FxDataForJson GetDefaultEffectInfo()
    {
        if (defaultData == null)
        {
            // Loaded and parsed at most once per manager; later calls return the cached object.
            var json = Resources.Load("Character_Resources/Data/CH_00000_Basic/baseEvent") as TextAsset;
            defaultData = JsonUtility.FromJson<FxDataForJson>(json.ToString());
        }
        return defaultData;
    }

    FxObject InterCreateFxObj(FxInfo fx, GameObject fxGo = null)
    {
        GameObject loadData = null;
        if (fx.m_prefab.Split('/').Length == 0)
        {
            return null;
        }

        // A caller-supplied object takes priority over the pool; without one, only keys registered
        // by AddFxInfo can produce an object.
        if (fxGo != null)
        {
            loadData = fxGo;
        }
        else if (m_fxInfoList.ContainsKey(fx.m_prefab))
        {
            loadData = JPoolManager.ActivatePool(fx.m_prefab);
        }

        if (loadData != null)
        {
            return new FxObject()
            {
                m_effect = fx,
                m_gameObject = loadData,
                m_startTime = Time.time,
                m_lifeTime = fx.m_lifeTime
            };
        }

        return null;
    }

    FxObject InterSpawnEffect(FxObject fxObj, Transform tr)
    {
        GameObject loadData = fxObj.m_gameObject;
        FxInfo fx = fxObj.m_effect;

        // 새로 잡은 오브젝트 on
        loadData.SetActive(true);

        // scaleType이 있다면 scale을 변경함 :
        if (fx.m_scaleType != FxInfo.eScaleType.None)
        {
            // Example: m_scaleFactor 0 keeps the factor at 1, so a root x scale of 2 gives a
            // uniform scale of 2; a factor of 1.5 with an FxController x scale of 2 gives 3. Only
            // the x component is read.
            float tScale = 1.0f;

            if (fx.m_scaleFactor != 0)
            {
                tScale = fx.m_scaleFactor;
            }

            FxController fxC = null;
            // FxController is looked up on tr itself, so its transform is tr; without it, the
            // scale of tr's topmost parent is used.
            fxC = tr.gameObject.GetComponent<FxController>();

            if (fxC == null)
            {
                tScale = tr.root.localScale.x * tScale;
            }
            else
            {
                tScale = fxC.transform.localScale.x * tScale;
            }

            loadData.transform.localScale = new Vector3(tScale, tScale, tScale);
        }
        // A fresh FxObject is returned instead of fxObj; m_linker is set before Start because
        // Start reads it to decide m_attached.
        FxObject item = new FxObject();
        item.m_owner = tr;

        if (fx.m_link != null)
        {
            item.m_linker = fx.m_link.transform;
            // With m_attach the effect is parented to the link, so it follows the link afterwards.
            if (fx.m_attach)
            {
                loadData.transform.parent = fx.m_link.transform;
                loadData.transform.position = fx.m_link.transform.position;
                loadData.transform.rotation = fx.m_link.transform.rotation;
            }
            else
            {
                loadData.transform.position = fx.m_link.transform.position;
                loadData.transform.rotation = fx.m_link.transform.rotation;
            }

            // TransformByAixs runs in both branches and assigns world position and rotation again,
            // so what lasts from the link branch is the parenting and m_linker.
            TransformByAixs(loadData, tr, fx);
        }
        else
        {
            TransformByAixs(loadData, tr, fx);
        }

        item.Start(fx, loadData);

        //fx.m_lifeTime이 0이하이면
        //If fx.m_lifeTime is 0 or less,
        if (fx.m_lifeTime > 0)
        {
            // The coroutine runs on this manager, so disabling or destroying the manager stops the
            // pending return to the pool.
            StartCoroutine(IDestroyFx(loadData, fx ) );
        }
        else
        {
            // Writes 1 second back into the shared FxInfo, so later spawns using the same FxInfo
            // also get a lifetime of 1.
            fx.m_lifeTime = 1.0f;
            StartCoroutine(IDestroyFx(loadData, fx));
        }
        return item;
    }

    IEnumerator IDestroyFx(GameObject _obj, FxInfo _info)
    {
        // StartCoroutine runs this at once, so the lifetime is read at spawn time; afterwards the
        // object goes back into the pool named by m_prefab.
        yield return new WaitForSeconds(_info.m_lifeTime);
        JPoolManager.InActivePool(_info.m_prefab, _obj);
        yield break;
    }

    /// <summary>
    /// Places a pooled object at tr and copies tr's rotation only when applyRot is true. Unlike the
    /// other overload, it neither activates the object nor schedules its return, and it returns
    /// null when the prefab has no registered pool.
    /// </summary>
    FxObject InterSpawnEffect(FxInfo fx, Transform tr, float scale = 1.0f, bool applyRot = true)
    {
        FxObject item = InterCreateFxObj(fx);

        // 스킬 이펙트 react라서 좌표이동 
        if (item != null && tr != null)
        {
            item.m_gameObject.transform.position = tr.position;
            if (applyRot == true)
            {
                item.m_gameObject.transform.rotation = tr.rotation;
            }
        }

        return item;
    }

    /// <summary>
    /// Sets the world pose from the axis type, then adds m_offPos and m_offRot. Object uses tr, and
    /// Linker uses the link if set, else tr. Forward takes the link position with a rotation
    /// looking along tr.forward, else tr. Any other type starts at the world origin with no
    /// rotation.
    /// </summary>
    void TransformByAixs(GameObject go, Transform tr, FxInfo item)
    {
        if (item.m_axisType == FxInfo.eAxisType.Object)
        {
            go.transform.position = tr.position;
            go.transform.rotation = tr.rotation;
        }
        else if (item.m_axisType == FxInfo.eAxisType.Linker)
        {
            if (item.m_link != null)
            {
                go.transform.position = item.m_link.transform.position;
                go.transform.rotation = item.m_link.transform.rotation;
            }
            else
            {
                go.transform.position = tr.position;
                go.transform.rotation = tr.rotation;
            }
        }
        else if (item.m_axisType == FxInfo.eAxisType.Forward)
        {
            if (item.m_attach == true)
            {
                if (item.m_link != null)
                {
                    go.transform.position = item.m_link.transform.position;
                    go.transform.rotation = Quaternion.LookRotation(tr.forward);
                }
                else
                {
                    go.transform.position = tr.position;
                    go.transform.rotation = tr.rotation;
                }
            }
            else
            {
                if (item.m_link != null)
                {
                    go.transform.position = item.m_link.transform.position;
                    go.transform.rotation = Quaternion.LookRotation(tr.forward);
                }
                else
                {
                    go.transform.position = tr.position;
                    go.transform.rotation = tr.rotation;
                }

            }
        }
        else
        {
            go.transform.position = Vector3.zero;
            go.transform.rotation = Quaternion.identity;
        }
        // The offset is scaled per axis by the effect's local scale set in InterSpawnEffect; for
        // example, m_offPos (0,1,0) at scale 2 becomes (0,2,0).
        Vector3 offsetPos = item.m_offPos;
        offsetPos.x *= go.transform.localScale.x;
        offsetPos.y *= go.transform.localScale.y;
        offsetPos.z *= go.transform.localScale.z;

        if (item.m_axisType == FxInfo.eAxisType.Forward)
        {
            // For Forward, the offset follows the effect's own rotation, then the Euler offset is
            // applied in local space.
            go.transform.position += go.transform.rotation * offsetPos;
            go.transform.rotation *= Quaternion.Euler(item.m_offRot.x, item.m_offRot.y, item.m_offRot.z);
        }
        else if (item.m_axisType == FxInfo.eAxisType.Linker)
        {
            if (item.m_link != null)
            {
                // For Linker with a link, the position offset follows the link's rotation, not the
                // effect's.
                go.transform.rotation *= Quaternion.Euler(item.m_offRot.x, item.m_offRot.y, item.m_offRot.z);
                go.transform.position += item.m_link.transform.rotation * offsetPos;
            }
            else
            {
                go.transform.position += offsetPos;
                go.transform.rotation *= Quaternion.Euler(item.m_offRot.x, item.m_offRot.y, item.m_offRot.z);
            }
        }
        else
        {
            // All other types add the offset along world axes.
            go.transform.position += offsetPos;
            go.transform.rotation *= Quaternion.Euler(item.m_offRot.x, item.m_offRot.y, item.m_offRot.z);
        }
    }
}
