/// <summary>
/// Sound categories BGM 0, EFFECT 1, VOICE 2, with MAX 3.
/// </summary>
public enum eSOUND_CATEGORY
{
	BGM,
	EFFECT,
	VOICE,
	MAX
}
