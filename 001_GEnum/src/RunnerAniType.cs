/// <summary>
/// Runner animation kinds 0 to 10 after None at -1; Max is 11.
/// </summary>
public enum RunnerAniType
{
	None = -1,
	Idle,
	Run,
	WarmUp,
	Walk,
	TurnToWalk,
	TurnToRun,
	IdleToLead,
	Lead,
	LowIdle,
	Sliding,
	Sliding_After,
	Max
}
