/*
 * Sets up the shared out-game backdrop for a UI container. It shows the character illustration
 * only when the container asks for a main character. It then picks a background by the container's
 * name. LoadingManager loads both textures.
 */
using UnityEngine;

public class OutGameDefaultUI : MonoBehaviour
{
	#region 변수

	// 배경 이미지
	[SerializeField]
	private UITexture m_bg;

	// 캐릭터 이미지
	[SerializeField]
	private UITexture m_character;

	#endregion

	#region 인터페이스
	public void Set(UIContainer ui)
	{
		if (ui.isMainCharacter == true)
		{
			m_character.gameObject.SetActive(true);
			SetMainCharacter(ui.name);
		}
		else
		{
			m_character.gameObject.SetActive(false);			
		}

		SetBG(ui.name);
	}
	#endregion

	#region 응용
	
	// 메인 캐릭터 설정
	private void SetMainCharacter(string uiName)
	{
		if (m_character == null)
			return;

		string mainCharacterPath = "Character_Yoanna";

		m_character.mainTexture = BaseSingleton<LoadingManager>.GetInstance().LoadTexture("Illustration", mainCharacterPath);
        // Resizes the widget to the loaded texture's native pixel size.
        m_character.MakePixelPerfect();
    }


	// 배경 설정
	private void SetBG(string uiName)
	{
		string assetBundlePath = "BG";

		// Any name other than LobbyUI or PlayerLevelUpResultUI keeps the "BG" texture.
		switch(uiName)
		{
		case "LobbyUI":
			assetBundlePath = "Lobby";
			break;
		case "PlayerLevelUpResultUI":
			assetBundlePath = "Team_Bg_Levelup2";
			break;			
		default:
			break;
		}

        m_bg.mainTexture = BaseSingleton<LoadingManager>.GetInstance().LoadTexture("BackGround", assetBundlePath);
	}
	#endregion
}
