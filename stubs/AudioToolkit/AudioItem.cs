// Stand-in for the audio toolkit the sound code calls: AudioItem. Written from the project's callers.
using UnityEngine;

public class AudioItem
{
	public enum LoopMode { DoNotLoop, LoopSequence }

	public string Name;
	public LoopMode Loop;
	// Whether a scene load removes the item (kept; nothing here loads scenes).
	public bool DestroyOnLoad = true;
	public AudioClip clip;
}
