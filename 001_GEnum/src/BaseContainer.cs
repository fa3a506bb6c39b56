using UnityEngine;

/// <summary>
/// Init runs in Awake, Open in OnEnable, Loop in Update and Quit in OnDestroy, so what Init sets up
/// (subscriptions, pools, created objects) lives until the object is destroyed.
/// </summary>
public class BaseContainer : MonoBehaviour
{
	protected Transform m_Trans;
	protected GameObject m_GameOBJ;

	void Awake()
	{
		// Cached before Init, since some overrides of Init do not call the base.
		m_Trans = transform;
		m_GameOBJ = gameObject;
		Init();
	}

	void OnEnable()
	{
		Open();
	}

	void Update()
	{
		Loop();
	}

	void OnDestroy()
	{
		Quit();
	}

	protected virtual void Init()
	{
	}

	protected virtual void Open()
	{
	}

	protected virtual void Loop()
	{
	}

	protected virtual void Quit()
	{
	}
}
