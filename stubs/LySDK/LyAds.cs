// Stand-in for the Ly SDK (welvabex): LyAds. Ads are always ready; a rewarded ad closes without a reward unless a test asks for one.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace welvabex
{
    public static class LyAds
    {
        /// <summary>Placements passed to openAd, oldest first.</summary>
        public static readonly List<string> requests = new List<string>();

        /// <summary>Placements passed to closeAd ("all banners" for closeAllBannerAd), oldest first.</summary>
        public static readonly List<string> closeRequests = new List<string>();

        /// <summary>Set only by tests: the next rewarded ad is watched to the end. Cleared when used.</summary>
        public static bool testRewardNext;

        public static bool isAdReady(string placement)
        {
            return true;
        }

        /// <summary>A banner or interstitial: recorded, reported as shown.</summary>
        public static void openAd(string placement, OpenAdResultCallback onResult)
        {
            openAd(placement, onResult, (Action<bool>)null);
        }

        /// <summary>
        /// With a close callback this is a rewarded video: it opens, then closes with isReward taken
        /// from testRewardNext. The close callback is the project's own OnAdClosedCallback(bool isReward)
        /// (declared in src, so it arrives here as a Delegate).
        /// </summary>
        public static void openAd(string placement, OpenAdResultCallback onResult, Delegate onAdClosedCallback)
        {
            Action<bool> onClosed = null;
            if (onAdClosedCallback != null)
            {
                onClosed = isReward => Invoke(onAdClosedCallback, isReward);
            }
            openAd(placement, onResult, onClosed);
        }

        /// <summary>The same, for a close callback written inline as a lambda.</summary>
        public static void openAd(string placement, OpenAdResultCallback onResult, Action<bool> onAdClosedCallback)
        {
            requests.Add(placement);
            Debug.Log("[LyAds] openAd " + placement);
            if (onResult != null)
            {
                onResult(true);
            }
            if (onAdClosedCallback != null)
            {
                bool isReward = testRewardNext;
                testRewardNext = false;
                Debug.Log("[LyAds] " + placement + " closed, reward: " + isReward);
                onAdClosedCallback(isReward);
            }
        }

        private static void Invoke(Delegate callback, bool isReward)
        {
            try
            {
                callback.DynamicInvoke(isReward);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public static void closeAd(string placement)
        {
            closeRequests.Add(placement);
            Debug.Log("[LyAds] closeAd " + placement);
        }

        public static void closeAllBannerAd()
        {
            closeRequests.Add("all banners");
            Debug.Log("[LyAds] closeAllBannerAd");
        }
    }
}
