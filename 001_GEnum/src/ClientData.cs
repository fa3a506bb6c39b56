using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs: Load reads it at boot and SaveGame writes all of
/// it. Equipment is indexed slot*5 + item; slots 0-1 give power, 2-3 contact and 4 the skill gauge.
/// </summary>
public static class ClientData
{
	public const int RANK_MAX = 5;

	public static int Gold;
	// Owned count of each item.
	public static int[] EquipData = new int[25];
	// Equipped item of each slot; item 0 is the free default one.
	public static int[] InventoryData = new int[5];
	// Rankings, best first: Normal, Speed and Target mode.
	public static int[] RankJum = new int[RANK_MAX];
	public static int[] TimeRankJum = new int[RANK_MAX];
	public static int[] TargetRankJum = new int[RANK_MAX];
	public static float SoundVolume = 1f;
	public static bool Vibration = true;

	// Bonus of items 0-4, as the shop texts give them: Power/Contact +1/3/5/10%, Burning +5/10/15/20%.
	static float[] m_statBonus = { 0f, 0.01f, 0.03f, 0.05f, 0.1f };
	static float[] m_gaugeBonus = { 0f, 0.05f, 0.1f, 0.15f, 0.2f };

	public static void Load()
	{
		Gold = PlayerPrefs.GetInt("Gold", 0);
		LoadArray("EquipData", EquipData);
		LoadArray("InventoryData", InventoryData);
		LoadArray("RankJum", RankJum);
		LoadArray("TimeRankJum", TimeRankJum);
		LoadArray("TargetRankJum", TargetRankJum);
		SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
		Vibration = PlayerPrefs.GetInt("Vibration", 1) == 1;
	}

	public static void SaveGame()
	{
		PlayerPrefs.SetInt("Gold", Gold);
		SaveArray("EquipData", EquipData);
		SaveArray("InventoryData", InventoryData);
		SaveArray("RankJum", RankJum);
		SaveArray("TimeRankJum", TimeRankJum);
		SaveArray("TargetRankJum", TargetRankJum);
		PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
		// Stored as 1 or 0 because PlayerPrefs has no bool type.
		PlayerPrefs.SetInt("Vibration", Vibration ? 1 : 0);
		PlayerPrefs.Save();
	}

	// Each element has its own key: "RankJum0", "RankJum1" and so on.
	static void LoadArray(string key, int[] values)
	{
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = PlayerPrefs.GetInt(key + i, 0);
		}
	}

	static void SaveArray(string key, int[] values)
	{
		for (int i = 0; i < values.Length; i++)
		{
			PlayerPrefs.SetInt(key + i, values[i]);
		}
	}

	public static void SetJum(int jum)
	{
		InsertRank(RankJum, jum);
	}

	public static void SetTimeJum(int jum)
	{
		InsertRank(TimeRankJum, jum);
	}

	public static void SetTargetJum(int jum)
	{
		InsertRank(TargetRankJum, jum);
	}

	// Puts the score before the first lower one; the lowest score drops out.
	static void InsertRank(int[] rank, int jum)
	{
		for (int i = 0; i < rank.Length; i++)
		{
			if (jum > rank[i])
			{
				System.Array.Copy(rank, i, rank, i + 1, rank.Length - i - 1);
				rank[i] = jum;
				return;
			}
		}
	}

	public static float GetPower()
	{
		return m_statBonus[InventoryData[0]] + m_statBonus[InventoryData[1]];
	}

	public static float GetContact()
	{
		return m_statBonus[InventoryData[2]] + m_statBonus[InventoryData[3]];
	}

	public static float GetGauge()
	{
		return m_gaugeBonus[InventoryData[4]];
	}

	/// <summary>
	/// A game uses up one of each equipped item; the last one used goes back to the default item.
	/// </summary>
	public static void UseItem()
	{
		for (int i = 0; i < InventoryData.Length; i++)
		{
			if (InventoryData[i] == 0)
				continue;

			if (--EquipData[i * 5 + InventoryData[i]] == 0)
			{
				InventoryData[i] = 0;
			}
		}
	}
}
