// Stand-in for the Ly SDK (welvabex): callback types and small data types shared by the SDK calls.
// OnAdClosedCallback is declared by the project itself (src/welvabex/LyDelegates.cs), so LyAds takes it as a Delegate.
namespace welvabex
{
    /// <summary>Whether an ad could be opened.</summary>
    public delegate void OpenAdResultCallback(bool isSuccess);

    /// <summary>Anti-addiction result: 0 not connected, 1 verified (age valid), 2 failed but may play, 3 failed and may not play.</summary>
    public delegate void OnGetAntiAddictionInfoCallback(int resultCode, string realName, int age);

    /// <summary>Answer of the platform exit dialog: true when the user confirmed.</summary>
    public delegate void OnExitGameCallback(bool isConfirmExit);

    /// <summary>Called when the user comes back from the store comment page.</summary>
    public delegate void OnCommentCallback();

    /// <summary>Called when the app is brought back to the foreground.</summary>
    public delegate void OnAwakenListener();

    /// <summary>Result of a purchase.</summary>
    public delegate void OnPayFinishCallback(bool isSuccess, string payResponse);

    /// <summary>Safe-area insets of the screen, in pixels.</summary>
    public struct Rect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>A promoted app shown on a cross-promotion button.</summary>
    public interface IPromoteAppData
    {
        bool open();
        string getIconPath();
    }

    /// <summary>A player's profile as the rank server keeps it.</summary>
    public class UserInfo
    {
        public string userName;
        public int sex;
        public string headImgUrl;
        /// <summary>The best score ever submitted in the mode asked for ("" when none).</summary>
        public string score_all;
    }

    /// <summary>One row of a leaderboard.</summary>
    public class RankItem
    {
        public int rankId;
        public string userName;
        public string headImgUrl;
        public string score;
    }
}

namespace welvabexAPIs
{
    internal static class NamespaceAnchor
    {
    }
}

namespace LY.EMBED.UI
{
    internal static class NamespaceAnchor
    {
    }
}
