// Stand-in for the Tapsell video ad SDK: a plain engine that lets the game's scripts run on Mono.
// No network and no video: every request finds an ad at once, and showing one reports it as watched
// to the reward listener. Prints lines prefixed "Tapsell: ".
using System;

namespace TapsellSDK
{
    public class TapsellResult
    {
        public string adId;
    }

    public class TapsellAdFinishedResult
    {
        public bool completed;
    }

    public class TapsellError
    {
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_LOCKED_LANDSCAPE = 2;
        public bool backDisabled;
        public bool immersiveMode;
        public int rotationMode;
        public bool showDialog;
    }

    public static class Tapsell
    {
        static Action<TapsellAdFinishedResult> s_RewardListener;
        static int s_NextAdId;

        internal static void ResetState()
        {
            s_RewardListener = null;
            s_NextAdId = 0;
        }

        public static void initialize(string key) { Console.Out.WriteLine("Tapsell: initialize(" + key + ")"); }
        public static void setRewardListener(Action<TapsellAdFinishedResult> listener) { s_RewardListener = listener; }

        public static void requestAd(string zoneId, bool cached, Action<TapsellResult> onAdAvailable,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork,
            Action<TapsellResult> onExpiring)
        {
            string adId = "ad-" + (++s_NextAdId);
            Console.Out.WriteLine("Tapsell: ad " + adId + " available in zone " + zoneId);
            if (onAdAvailable != null)
                onAdAvailable(new TapsellResult { adId = adId });
        }

        public static void showAd(string adId, TapsellShowOptions options)
        {
            Console.Out.WriteLine("Tapsell: showing video ad " + adId);
            if (s_RewardListener != null)
                s_RewardListener(new TapsellAdFinishedResult { completed = true });
        }
    }
}
