/// <summary>
/// Warm-up kinds 0 to 4 after None at -1, so Max is 5.
/// </summary>
public enum FielderWarmUpType
{
	None = -1,
	Infield01,
	Infield02,
	Infield03,
	Outfield01,
	Outfield02,
	Max
}
