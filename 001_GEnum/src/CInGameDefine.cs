/// <summary>
/// Enumerations for fielder animation kinds, fielder tag motions and base positions.
/// </summary>
public enum FielderAniType
{
    /// <summary>
    /// None sits at -1, so Max (10) equals the number of real animation kinds.
    /// </summary>
    None = -1,
    Idle = 0,
    Run = 1,
    Walk = 2,
    Throw = 3,
    CatchBefore = 4,
    Catch = 5,
    CatchError = 6,
    Tag = 7,
    CallPlay = 8,
    WarmUp = 9,
    Max = 10,
}

public enum FielderAniTagType
{
    TagRun = 0,
    TagRunFast = 1,
    TagRight = 2,
    TagLeft = 3,
    Max = 4,
}

public enum Base
{
    Home = 0,
    Base3 = 1,
    Base2 = 2,
    Base1 = 3,
    None = 4,
}
