/*
 * Base for player models: Init caches the Animator on this GameObject and its controller, so
 * subclasses call base.Init before using m_animator.
 */
using UnityEngine;

public class PlayerCtrl : BaseContainer
{
    [HideInInspector]
    public Animator m_animator = null;
	
	[HideInInspector]
	protected RuntimeAnimatorController m_myController;

	protected void InitBones()
	{
	}

	protected override void Open() 
	{
		base.Open();
		
	}
	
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
		InitBones();

		m_animator = gameObject.GetComponent<Animator>();
		m_myController = m_animator.runtimeAnimatorController;
		
	}
}
