/// <summary>
/// Alignment options; CENTER is 0, so it is the default value.
/// </summary>
public enum NUMBER_ALIGN
{
	CENTER,
	LEFT,
	RIGHT
}
