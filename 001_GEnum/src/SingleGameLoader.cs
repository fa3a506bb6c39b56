using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a Normal game (mode 0): the in-game scene, unless it is already open as in the
/// quick-start scene, then the stadium, the in-game UI, and starts play. The other modes only
/// pass their mode number.
/// </summary>
public class SingleGameLoader : GameLoad
{
	const string	INGAME_SCENE	= "InGame";
	const int		LOAD_STEP		= 4;

	readonly int	m_gameMode;
	int				m_step;

	public SingleGameLoader() : this((int)GEnum.GameMode.Normal)
	{
	}

	protected SingleGameLoader(int _gameMode)
	{
		m_gameMode = _gameMode;
	}

	public float GetProgress()
	{
		return (float)m_step / LOAD_STEP;
	}

	public IEnumerator Load()
	{
		m_step = 0;
		// PlayManager lives in the in-game scene; the stadium is loaded into it additively.
		if (PlayManager.GetInstance() == null)
		{
			AsyncOperation loadOperation = SceneManager.LoadSceneAsync(INGAME_SCENE, LoadSceneMode.Additive);
			while (!loadOperation.isDone)
			{
				yield return null;
			}
		}
		m_step++;

		PlayManager playMgr = PlayManager.GetInstance();
		playMgr.m_iGameMode = m_gameMode;
		IEnumerator stadium = playMgr.LoadStadiumResource(playMgr.m_stadiumName);
		while (stadium.MoveNext())
		{
			yield return stadium.Current;
		}
		m_step++;

		// TootaManager reads this UI in InitToota, and DefenceManager parents its UI under it.
		BaseSingleton<UIManager>.GetInstance().Open("TootaUIManager", true);
		m_step++;

		playMgr.StoryGameInit();
		playMgr.GameStart();
		m_step++;
	}
}
