/// <summary>
/// The Jump controller's word-tip and skin-unlock stages, in the order a run reaches them.
/// </summary>
public partial class NORNEREN_JumpController
{
    public enum ScoreType
    {
        Score_normal,
        Score_1,
        Score_50,
        Score_100,
    }

    public enum UnlockScoreType
    {
        Lock_normal,
        Lock_100,
        Lock_1000,
        Lock_5000,
        Lock_10000,
        Lock_20000,
    }
}
