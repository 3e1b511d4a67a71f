/// <summary>
/// Jump-mode constants: ad placements, analytics event names, tuning numbers and the word tips.
/// The revive ones are shared with Rush.
/// </summary>
public static class NORNEREN_JumpConst
{
    // Ad placements
    public const string Ad_relive_video = "relive_video";
    public const string Ad_helix_pause = "pause";
    public const string Ad_helix_level_fail = "level_fail";

    // Analytics events
    public const string Umeng_video = "relive_video";
    public const string Umeng_helix_pause = "helix_pause";
    public const string Umeng_helix_level_fail = "helix_level_fail";
    public const string Umeng_helix_FailTime = "helix_fail_time";
    public const string Umeng_helix_relive = "helix_relive";

    /// <summary>Diamonds (goods 1001) a revive costs; Rush charges the same 50.</summary>
    public const int reliveDiamond = 50;
    /// <summary>Helixes kept below the ball before the oldest goes.</summary>
    public const int maxHelixNum = 8;
    /// <summary>Background tracks, BGM1 and BGM2.</summary>
    public const int musicNum = 2;
    /// <summary>Every this many helixes one carries a jump board.</summary>
    public const int showJumpHelixNum = 5;

    // Word tips
    public const string score1 = "Good!";
    public const string score50 = "不错嘛!";
    public static readonly string[] score100s = { "膜拜大神!", "厉害了！", "666！" };
    public const string zhangai2 = "Double!";
    public const string zhangai31 = "Triple!";
    public const string zhangai32 = "反应大师！";
}
