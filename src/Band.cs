/// <summary>
/// A level's cushion rule: how many cushions the cue ball must meet before the second object ball.
/// </summary>
public enum Band
{
    FreeBand,
    OneBand,
    TwoBand,
    ThreeBand
}
