/*
 * Options screen whose overrides all forward to UIMainContainer without adding behaviour.
 */
using UnityEngine;

public class OptionManager : UIMainContainer
{
	#region 초기화
	protected override void Init()
	{
		base.Init();
	}

	protected override void Open()
	{
		base.Open();
	}
	#endregion

	#region 버튼 이벤트
	public override void OnClickButton(GameObject go, int index)
	{
		switch (go.name)
		{
		}

		base.OnClickButton(go, index);
	}
	#endregion
}
