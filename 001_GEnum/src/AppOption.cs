/*
 * Holds the app's camera-mode, volume and effect settings in static fields, and each setter writes
 * the new value to PlayerPrefs under its own key. A setter only updates its field and writes when
 * the value actually changes. The getters just read the static fields.
 */
using UnityEngine;

public static class AppOption
{

	public static int InGameBatterCameraMode
	{
		get
		{
			return m_inGameBatterCameraMode;
		}

		set
		{
			// Equal values are ignored so no PlayerPrefs write happens; the field is updated first
			// so the stored value always matches it.
			if (value != m_inGameBatterCameraMode)
			{
				m_inGameBatterCameraMode = value;
				PlayerPrefs.SetInt("InGameBatterCameraMode", m_inGameBatterCameraMode);
			}
		}
	}

	public static int InGamePitcherCameraMode
	{
		get
		{
			return m_inGamePitcherCameraMode;
		}

		set
		{
			if (value != m_inGamePitcherCameraMode)
			{
				m_inGamePitcherCameraMode = value;
				PlayerPrefs.SetInt("InGamePitcherCameraMode", m_inGamePitcherCameraMode);
			}
		}
	}

	public static float BgmVolume
	{
		get
		{
			return m_bgmVolume;
		}

		set
		{
			if (value != m_bgmVolume)
			{
				m_bgmVolume = value;
				PlayerPrefs.SetFloat("BgmVolume", m_bgmVolume);
			}
		}
	}

	public static float VoiceVolume
	{
		get
		{
			return m_voiceVolume;
		}

		set
		{
			if (value != m_voiceVolume)
			{
				m_voiceVolume = value;
				PlayerPrefs.SetFloat("VoiceVolume", m_voiceVolume);
			}
		}
	}

	public static float EffectVolume
	{
		get
		{
			return m_effectVolume;
		}

		set
		{
			if (value != m_effectVolume)
			{
				m_effectVolume = value;
				PlayerPrefs.SetFloat("EffectVolume", m_effectVolume);
			}
		}
	}

	public static bool IsEffectOn
	{
		get
		{
			return m_isEffectOn;
		}

		set
		{
			if (value != m_isEffectOn)
			{
				m_isEffectOn = value;
				// Stored under "EffectOn" rather than the property name, as 1 for true and 0 for
				// false.
				PlayerPrefs.SetInt("EffectOn", m_isEffectOn ? 1 : 0);
			}
		}
	}

	static int m_inGameBatterCameraMode;
	static int m_inGamePitcherCameraMode;
	static float m_bgmVolume;
	static float m_voiceVolume;
	static float m_effectVolume;
	static bool m_isEffectOn;

	private static bool m_isGameMode1FirstOpen;
	private static bool m_isGameMode2FirstOpen;

}
