/// <summary>
/// Eight step states numbered 0 to 7, with None last at 8, not 0.
/// </summary>
public enum RunStep
{
	Running,
	Walking,
	Standing,
	Breaking,
	RunPlay,
	WalkPlay,
	StandPlay,
	BreakPlay,
	None
}
