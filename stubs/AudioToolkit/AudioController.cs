// Stand-in for the audio toolkit the sound code calls: AudioController. Written from the project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

// Keeps categories, items, volumes and what is playing; no sound is made. A looping item plays
// until stopped, any other for ClipLength seconds of game time.
public static class AudioController
{
	public const float ClipLength = 1f;

	static readonly List<AudioCategory> s_categories = new List<AudioCategory>();
	// Item name -> Time.time at which it stops.
	static readonly Dictionary<string, float> s_playing = new Dictionary<string, float>();
	static float s_globalVolume = 1f;

	// Raised with the item's name when it starts playing.
	public static event Action<string> played;

	public static bool isPaused { get; private set; }

	public static void Reset()
	{
		s_categories.Clear();
		s_playing.Clear();
		s_globalVolume = 1f;
		isPaused = false;
	}

	public static AudioCategory NewCategory(string name)
	{
		AudioCategory category = new AudioCategory { Name = name };
		s_categories.Add(category);
		return category;
	}

	public static AudioCategory GetCategory(string name) => s_categories.Find(c => c.Name == name);

	public static AudioItem AddToCategory(AudioCategory category, AudioClip clip, string name)
	{
		AudioItem item = new AudioItem { Name = name, clip = clip };
		List<AudioItem> items = new List<AudioItem>(category.AudioItems) { item };
		category.AudioItems = items.ToArray();
		return item;
	}

	public static AudioItem GetAudioItem(string name)
	{
		foreach (AudioCategory category in s_categories)
			foreach (AudioItem item in category.AudioItems)
				if (item.Name == name)
					return item;
		return null;
	}

	public static void RemoveAudioItem(string name)
	{
		foreach (AudioCategory category in s_categories)
			category.AudioItems = Array.FindAll(category.AudioItems, i => i.Name != name);
		s_playing.Remove(name);
	}

	public static void Play(string name)
	{
		AudioItem item = GetAudioItem(name);
		if (item == null)
			return;
		s_playing[name] = item.Loop == AudioItem.LoopMode.DoNotLoop ? Time.time + ClipLength : float.MaxValue;
		played?.Invoke(name);
	}

	public static bool IsPlaying(string name) => s_playing.TryGetValue(name, out float end) && Time.time < end;

	public static void StopAll() { s_playing.Clear(); }
	public static void StopAll(float fadeOut) { StopAll(); }

	public static void StopCategory(string name, float fadeOut)
	{
		AudioCategory category = GetCategory(name);
		if (category != null)
			foreach (AudioItem item in category.AudioItems)
				s_playing.Remove(item.Name);
	}

	public static void PauseAll(float fadeOut) { isPaused = true; }
	public static void UnpauseAll(float fadeIn) { isPaused = false; }

	public static void SetCategoryVolume(string name, float volume)
	{
		AudioCategory category = GetCategory(name);
		if (category != null)
			category.Volume = volume;
	}

	public static float GetCategoryVolume(string name) => GetCategory(name)?.Volume ?? 1f;

	public static void SetGlobalVolume(float volume) { s_globalVolume = volume; }
	public static float GetGlobalVolume() => s_globalVolume;
}
