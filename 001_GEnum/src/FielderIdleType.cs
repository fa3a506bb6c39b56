/// <summary>
/// Idle kinds: None -1, Stand 0, StandThrow 1, Max 2.
/// </summary>
public enum FielderIdleType
{
	None = -1,
	Stand,
	StandThrow,
	Max
}
