// Plain stand-ins for the ad services (FGLEnhance, UnityEngine.Advertisements: no ad network, so every ad reports watched) and the analytics service (UnityEngine.Analytics: keeps and logs each event).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FGLEnhance
{
    public enum RewardType { Coins }

    public static void ShowRewardedAd(Action<RewardType, int> onRewardGranted, Action onRewardDeclined, Action onRewardUnavailable)
    {
        onRewardGranted(RewardType.Coins, 1);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            // Any placement is ready once Initialize has run; Unity Ads waits until that
            // placement's ad has loaded.
            return initialized;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + placementId);
            // Nothing plays: the result comes back at once, not after the ad closes as in Unity
            // Ads.
            options?.resultCallback?.Invoke(initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string name, Dictionary<string, object> values)> Events = new List<(string, Dictionary<string, object>)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var values = new Dictionary<string, object>(eventData);
            Events.Add((customEventName, values));
            Debug.Log("Analytics " + customEventName + ": " + string.Join(", ", values));
        }
    }
}
