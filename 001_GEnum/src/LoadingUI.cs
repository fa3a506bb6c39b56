using System.Collections;
using UnityEngine;

/// <summary>
/// Loading screen: runs a GameLoad and closes itself when it has finished.
/// </summary>
public class LoadingUI : UIContainer
{
	internal void Load(GameLoad loader)
	{
		StartCoroutine(LoadProc(loader));
	}

	IEnumerator LoadProc(GameLoad loader)
	{
		IEnumerator load = loader.Load();
		ShowProgress(loader.GetProgress());
		while (load.MoveNext())
		{
			yield return load.Current;
			ShowProgress(loader.GetProgress());
		}
		gameObject.SetActive(false);
	}

	void ShowProgress(float progress)
	{
		// The progress label is optional.
		Transform label = transform.Find("progress");
		if (label != null)
		{
			label.GetComponent<UILabel>().text = string.Format("{0}%", (int)(progress * 100f));
		}
	}
}
