/*
 * Keyed pools of GameObject copies, held in one static dictionary. AddPool must run first for a
 * key: it makes a parent object named "Pool_<key>" and pre-creates inactive instances under it.
 * ActivatePool hands out an inactive instance and grows the pool when none is free, and
 * InActivePool gives one back by deactivating it. RemovePool and ClearPool destroy instances and
 * parents and drop their keys.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool Manager
/// </summary>
public class JPoolManager
{
    private static Dictionary<string, PoolData> poolList = new Dictionary<string, PoolData>();

    /// <summary>
    /// Per-key record holding the parent Transform that groups the instances, the source object
    /// used to make more, and every instance created so far.
    /// </summary>
    private class PoolData
    {
        public Transform parent;
        public GameObject resourceObject;
        public List<GameObject> poolList;
    }

    public static void AddPool(string _key, GameObject _loadedObject, int _cnt)
    {
        // A key that already exists is left as is, even if a different object or count is passed.
        if (poolList.ContainsKey(_key) == true)
        {
            return;
        }

        Transform trParent = new GameObject().transform;
        trParent.name = StringUTIL.Format("{0}{1}", "Pool_", _key);

        PoolData pool = new PoolData();
        List<GameObject> listPool = new List<GameObject>();
        for (int i = 0; i < _cnt; i++)
        {
            GameObject addObject = GameObject.Instantiate(_loadedObject);
            addObject.SetActive(false);
            addObject.transform.SetParent(trParent);
            listPool.Add(addObject);
        }

        pool.resourceObject = _loadedObject;
        pool.poolList = listPool;
        pool.parent = trParent;

        poolList.Add(_key, pool);

    }

    public static void RemovePool(string _key)
    {
        PoolData removePool = GetPoolData(_key);

        if (removePool != null)
        {

            // Pool Data 정보내 오브젝트를 지운다
            foreach (GameObject item in removePool.poolList)
            {
                if (item != null)
                {
                    // Object.Destroy is deferred to the end of the current frame, so the instances
                    // still exist until then.
                    Object.Destroy(item);
                }
            }

            removePool.poolList.Clear();

            // Parent를 지운다
            if (removePool.parent != null)
            {
                Object.Destroy(removePool.parent.gameObject);
            }

            removePool.resourceObject = null;
        }

        // Runs even when no pool was found, because Dictionary.Remove on a missing key just
        // returns false.
        poolList.Remove(_key);
    }

    private static PoolData GetPoolData(string _key)
    {
        PoolData pool = null;
        poolList.TryGetValue(_key, out pool);

        return pool;
    }



    public static T ActivatePool<T>(string _key) where T : Component
    {
        return ActivatePool(_key).GetComponent<T>();
    }

    public static GameObject ActivatePool(string _key)
    {
        PoolData pooling = GetPoolData(_key);

        GameObject outObject = null;
        if (pooling != null)
        {
            foreach (GameObject item in pooling.poolList)
            {
                // Any instance whose activeSelf is false counts as free, including one the caller
                // deactivated directly rather than through InActivePool.
                if (item.activeSelf == false)
                {
                    outObject = item;
                    outObject.SetActive(true);
                    break;
                }
            }
        }
        else
        {
            return null;
        }


        // 풀링된 오브젝트가 모두 없을시 추가 생성한다 
        if (outObject == null)
        {
            // When no instance is free, a new copy of the source object is made, listed and
            // parented, so the pool grows by one each time demand exceeds its size.
            outObject = GameObject.Instantiate(pooling.resourceObject);
            pooling.poolList.Add(outObject);
            outObject.transform.SetParent(pooling.parent);
        }

        return outObject;
    }

    public static void InActivePool<T>(string _key, T _inactiveObject) where T : Component
    {
        InActivePool(_key, _inactiveObject.gameObject);
    }

    public static void InActivePool(string _key, GameObject _inactiveObject)
    {
        PoolData pooling = GetPoolData(_key);
        if (pooling != null)
        {
            foreach (GameObject item in pooling.poolList)
            {
                // Only an object in this key's list is deactivated; any other object or an unknown
                // key is ignored.
                if (item == _inactiveObject)
                {
                    item.SetActive(false);
                    break;
                }
            }
        }
    }

    public static bool isExistPool(string _key)
    {
        return poolList.ContainsKey(_key);
    }

    public static int GetPoolCnt()
    {
        return poolList.Count;
    }

    public static int GetPoolListCnt(string _key)
    {
        PoolData pooling = GetPoolData(_key);
        if (pooling != null)
        {
            return pooling.poolList.Count;
        }

        return 0;
    }

    public static void ClearPool()
    {
        if (poolList.Count <= 0)
            return;

        // Keys are copied out first because RemovePool removes from the dictionary, and changing a
        // Dictionary while enumerating it throws InvalidOperationException.
        List<string> keyList = new List<string>();

        foreach (var item in poolList.Keys)
        {
            keyList.Add(item);
        }
        foreach (var item in keyList)
        {
            RemovePool(item);
        }
    }
}
