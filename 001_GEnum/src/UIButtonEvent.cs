using UnityEngine;

public abstract class UIButtonEvent : BaseContainer
{
	public abstract void OnClickButton(GameObject go, int index);

	/// <summary>
	/// Wires every button under this object so its click calls OnClickButton with the button's
	/// object and its index among them.
	/// </summary>
	protected void AddButton()
	{
		UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject go = buttons[i].gameObject;
			int index = i;
			buttons[i].onClick.Add(new EventDelegate(() => OnClickButton(go, index)));
		}
	}
}
