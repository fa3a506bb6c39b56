// Stand-in for the audio toolkit the sound code calls: AudioCategory. Written from the project's callers.
public class AudioCategory
{
	public string Name;
	public float Volume = 1f;

	// A new array whenever an item is added or removed.
	public AudioItem[] AudioItems { get; internal set; } = new AudioItem[0];
}
