/*
 * Holds the state of one spawned effect: its FxInfo, its GameObject, the owner and linker
 * transforms, and timing fields. Start binds the info and object and stamps Time.time. It sets
 * m_attached when a linker exists and the info has m_attach, and it stores the object's forward
 * direction in m_dir.
 */
using UnityEngine;
using System;

public class FxObject
{
    //Time
    public float m_InitTime = 0;
    public float m_startTime = 0;
    public float m_lifeTime = 0;
    public float m_destroyDelayTime = 0;

    //Etc
    public FxInfo m_effect = null;
    public GameObject m_gameObject = null;
    public Transform m_linker = null;
    public Transform m_owner = null;
    public Vector3 m_dir;
    public Vector3 m_orgScale;
    public int m_nPreLayer = -1;
    public int isChangeLayer = -1;
    public Vector3 m_InitPos;
    public bool m_attached = false;
    public float m_aniSpeed = 1.0f;

    public FxObject()
    {
        m_effect = null;
        m_gameObject = null;
        m_startTime = 0.0f;
    }

    /// <summary>
    /// Destroys the GameObject outright instead of handing it back to a pool.
    /// </summary>
    public void Clear()
    {
        if (m_gameObject != null)
        {
            UnityEngine.Object.Destroy(m_gameObject);
        }
    }
    public void SetPos(Vector3 v_pos)
    {
        if (m_gameObject != null)
        {
            m_gameObject.transform.position = v_pos;
        }
    }

    /// <summary>
    /// Restarts the lifetime clock from the current time without changing m_lifeTime.
    /// </summary>
    public void ResetLifeTime()
    {
        this.m_startTime = Time.time;
    }

    public void Show(bool b)
    {
        if (m_gameObject != null)
        {
            m_gameObject.SetActive(b);
        }
    }

    public void Start(FxInfo v_fx, GameObject v_go)
    {
        m_effect = v_fx;
        m_gameObject = v_go;
        m_startTime = Time.time;

        // m_linker has to be assigned before this call, or m_attached stays false.
        if (m_linker != null && m_effect.m_attach == true)
        {
            m_attached = true;
        }

        // Taken from the object's forward at this moment; it is zero when no object is bound.
        m_dir = GetDir(m_effect);

        m_startTime = Time.time;
        v_go.SetActive(true);
    }

    public Vector3 GetDir(FxInfo v_fxInfo)
    {
        if (m_gameObject == null)
        {
            return Vector3.zero;
        }
        return m_gameObject.transform.forward;
    }
}

public class CameraInfo
{
    public CameraInfo()
    {
    }

    public Vector3 pos;
    public Quaternion rotation;
    public Quaternion lookRotation;
    public float fv;
}
