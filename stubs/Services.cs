// Plain stand-ins for the outside services the scripts call: ConsoliAds (ads), GameAnalytics (analytics),
// GSF_InAppController (the app store, which always answers unpaid), NPBinding (the phone's share sheet) and
// CnControls (on-screen controls; only its namespace is used). Each prints what it is asked.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    /// <summary>Raised when a rewarded video has been watched to its end: here, on the next frame.</summary>
    public static event Action onRewardedVideoAdCompletedEvent;
    public string bundleIdentifier;
    /// <summary>Whether the ad network has a rewarded video to show.</summary>
    public bool rewardedVideoAvailable = true;

    public void ShowInterstitial(int placement) => Console.WriteLine("ad: interstitial " + placement);
    public bool IsRewardedVideoAvailable(int placement) => rewardedVideoAvailable;

    public void ShowRewardedVideo(int placement)
    {
        Console.WriteLine("ad: rewarded video " + placement);
        UnityEngine.Host.later.Add(() => onRewardedVideoAdCompletedEvent?.Invoke());
    }
}

public class GSF_InAppController
{
    public static readonly GSF_InAppController Instance = new GSF_InAppController();
    public void BuyInAppProduct(int index) => Console.WriteLine("store: product " + index + " was not paid for");
}

public static class NPBinding
{
    public static readonly NPSharing Sharing = new NPSharing();
}

public class NPSharing
{
    public void ShareURLOnSocialNetwork(string message, string url, Action<string> onCompletion) =>
        Console.WriteLine("share: " + message + url);
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) =>
            Console.WriteLine("analytics: " + progressionStatus + " " + progression01);
    }
}

namespace CnControls { }
