// Stand-in for the Tapsell video ad SDK: a plain engine that lets the game's scripts run on Mono.
// No network and no video: every request finds an ad at once, and showing one reports it as watched
// to the reward listener. Prints lines prefixed "Tapsell: ".
using System;
using System.Collections.Generic;

namespace TapsellSDK
{
    public class TapsellResult
    {
        public string adId;
        public string zoneId;
    }

    public class TapsellAdFinishedResult
    {
        public string adId;
        public string zoneId;
        public bool completed;
        public bool rewarded;
    }

    public class TapsellError
    {
        public string error;
        public string message;
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_LOCKED_PORTRAIT = 1;
        public const int ROTATION_LOCKED_LANDSCAPE = 2;
        public const int ROTATION_UNLOCKED = 3;
        public const int ROTATION_LOCKED_REVERSED_LANDSCAPE = 4;
        public const int ROTATION_LOCKED_REVERSED_PORTRAIT = 5;
        public bool backDisabled;
        public bool immersiveMode;
        public int rotationMode = ROTATION_UNLOCKED;
        public bool showDialog;
    }

    public static class Tapsell
    {
        static Action<TapsellAdFinishedResult> s_RewardListener;
        static int s_NextAdId;
        static readonly Dictionary<string, string> s_Zones = new Dictionary<string, string>();

        internal static void ResetState()
        {
            s_RewardListener = null;
            s_NextAdId = 0;
            s_Zones.Clear();
        }

        public static void initialize(string key) { Console.Out.WriteLine("Tapsell: initialize(" + key + ")"); }
        public static void setRewardListener(Action<TapsellAdFinishedResult> listener) { s_RewardListener = listener; }

        public static void requestAd(string zoneId, bool cached, Action<TapsellResult> onAdAvailable,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork,
            Action<TapsellResult> onExpiring)
        {
            string adId = "ad-" + (++s_NextAdId);
            s_Zones[adId] = zoneId;
            Console.Out.WriteLine("Tapsell: ad " + adId + " available in zone " + zoneId);
            if (onAdAvailable != null)
                onAdAvailable(new TapsellResult { adId = adId, zoneId = zoneId });
        }

        public static void showAd(string adId, TapsellShowOptions options)
        {
            Console.Out.WriteLine("Tapsell: showing video ad " + adId);
            string zoneId;
            s_Zones.TryGetValue(adId ?? "", out zoneId);
            if (s_RewardListener != null)
                s_RewardListener(new TapsellAdFinishedResult { adId = adId, zoneId = zoneId, completed = true, rewarded = true });
        }
    }
}
