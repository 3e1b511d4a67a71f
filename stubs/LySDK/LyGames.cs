// Stand-in for the Ly SDK (welvabex): LyGames, the platform services (signature, agreement, toasts, comments, exit dialog, ...).
using System.Collections.Generic;
using UnityEngine;

namespace welvabex
{
    public static class LyGames
    {
        /// <summary>Every toast shown, oldest first.</summary>
        public static readonly List<string> toasts = new List<string>();

        private static readonly string[] badWords = { "fuck", "shit", "傻逼" };

        private static bool userAgreement;
        private static OnAwakenListener awakenListener;

        /// <summary>The package-signature (licence) check. This build is not the signed package, so it never passes.</summary>
        public static bool checkSignature()
        {
            return false;
        }

        public static void showToast(string text)
        {
            toasts.Add(text);
            Debug.Log("[Toast] " + text);
        }

        public static bool isShowUserAgreementBtn()
        {
            return true;
        }

        public static void openUserAgreement()
        {
            Debug.Log("[LyGames] user agreement opened");
        }

        public static void openPrivacyPolicy()
        {
            Debug.Log("[LyGames] privacy policy opened");
        }

        public static void setUserAgreement(bool agreed)
        {
            userAgreement = agreed;
            Debug.Log("[LyGames] user agreement " + (userAgreement ? "accepted" : "refused"));
        }

        /// <summary>Set only by tests: the app promoted in a slot. None is promoted on this machine.</summary>
        public static readonly Dictionary<string, IPromoteAppData> testPromotedApps = new Dictionary<string, IPromoteAppData>();

        public static IPromoteAppData fetchPromoteAppData(string slot)
        {
            IPromoteAppData app;
            testPromotedApps.TryGetValue(slot, out app);
            return app;
        }

        /// <summary>Video sharing is not available here: no icon, and opening it fails.</summary>
        public static string getWhShareIconPath()
        {
            return string.Empty;
        }

        public static bool openWhShare()
        {
            Debug.Log("[LyGames] video share is not available");
            return false;
        }

        public static bool isBadWord(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            string lower = text.ToLowerInvariant();
            foreach (string word in badWords)
            {
                if (lower.Contains(word))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The screen has no notch or rounded corners: all insets are 0.</summary>
        public static Rect getSafeInsets()
        {
            return new Rect();
        }

        /// <summary>The exit dialog: the user does not confirm.</summary>
        public static void openExitGame(OnExitGameCallback callback)
        {
            Debug.Log("[LyGames] exit dialog: not confirmed");
            if (callback != null)
            {
                callback(false);
            }
        }

        public static bool isComment()
        {
            return true;
        }

        public static bool checkJumpMarket()
        {
            return true;
        }

        /// <summary>Opens the store comment page; the callback runs when the user comes back.</summary>
        public static void openComment(OnCommentCallback callback)
        {
            Debug.Log("[LyGames] comment page opened");
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>Kept for when the app comes back to the foreground, which never happens here.</summary>
        public static void setOnAwakenListener(OnAwakenListener listener)
        {
            awakenListener = listener;
        }

        /// <summary>No anti-addiction system is connected (result code 0).</summary>
        public static void doGetAntiAddictionInfo(OnGetAntiAddictionInfoCallback callback)
        {
            if (callback != null)
            {
                callback(0, string.Empty, 0);
            }
        }
    }
}
