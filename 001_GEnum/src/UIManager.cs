using UnityEngine;

/// <summary>
/// Holds the UI root (kept across scene loads) with the sound manager, and opens the UI screens
/// under it.
/// </summary>
public class UIManager : BaseSingleton<UIManager>
{
	public Transform uiparent;
	public SoundManager soundM;
	// The main screen now shown: MenuUI, or TootaUIManager during a game.
	public UIContainer currentUI;

	public System.Action<int, object> m_onReceiveTCPPacket;
	public System.Action<string, object> m_onReceiveWebPacket;
	public System.Action<string, object> m_onReceiveWebErrorPacket;

	protected override void Init()
	{
		base.Init();
		ClientData.Load();

		GameObject root = new GameObject("UIRoot");
		Object.DontDestroyOnLoad(root);
		uiparent = root.transform;

		GameObject sound = new GameObject("SoundManager");
		SetParent(sound.transform);
		soundM = sound.AddComponent<SoundManager>();
		soundM.SetSoundVolume(eSOUND_CATEGORY.BGM, ClientData.SoundVolume);
	}

	public void SetParent(Transform _trans)
	{
		_trans.parent = uiparent;
	}

	/// <summary>
	/// Shows the UI named uiName, loading it from Data/UI/Prefabs/UI the first time. A main UI
	/// becomes currentUI and closes the previous one (a root UI closes every other UI); an overlay
	/// such as LoadingUI leaves the current one open.
	/// </summary>
	public UIContainer Open(string uiName, bool bMain)
	{
		Transform trans = uiparent.Find(uiName);
		if (trans == null)
		{
			GameObject go = (GameObject)Object.Instantiate(BaseSingleton<LoadingManager>.GetInstance().LoadUI("UI", uiName));
			go.name = uiName;
			trans = go.transform;
			SetParent(trans);
		}

		UIContainer ui = trans.GetComponent<UIContainer>();
		if (bMain)
		{
			for (int i = 0; i < uiparent.childCount; i++)
			{
				UIContainer other = uiparent.GetChild(i).GetComponent<UIContainer>();
				if (other != null && other != ui && (ui.IsRootUI() || other == currentUI))
				{
					other.gameObject.SetActive(false);
				}
			}
			currentUI = ui;
		}
		trans.gameObject.SetActive(true);
		return ui;
	}
}
