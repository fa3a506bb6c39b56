using UnityEngine;

public class UIContainer : BaseContainer
{
	// The outgame backdrop shows the character illustration for this screen.
	public bool isMainCharacter;

	public virtual void OnClickButton(GameObject go, int index)
	{
	}

	/// <summary>
	/// A root UI closes every other UI when UIManager opens it.
	/// </summary>
	public virtual bool IsRootUI()
	{
		return false;
	}
}
