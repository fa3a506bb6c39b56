/// <summary>
/// Catch kinds numbered from 0, with None at -1 and Max at 13, the count of real kinds.
/// </summary>
public enum FielderCatchingType
{
	None = -1,
	NormalCatch,
	FlyBallCatch,
	GroundBallCatch_F,
	GroundBallCatch_R,
	GroundBallCatch_L,
	GroundBallCatch_Run_F,
	GroundBallCatch_Run_R,
	GroundBallCatch_Run_L,
	HandCatch,
	SlidingCatch,
	JumpCatch,
	DivingCatch,
	Base1SpecialCatch,
	Max
}
