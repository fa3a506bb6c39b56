/// <summary>
/// Throw kinds 0 to 8 after None at -1, so Max is 9.
/// </summary>
public enum FielderThrowType
{
	None = -1,
	Infielder,
	Outfielder,
	Jump,
	JumpBehind,
	Running,
	RunningFast,
	Toss,
	Cancel,
	Knock,
	Max
}
