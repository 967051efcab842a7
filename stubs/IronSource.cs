// Stand-in for the ironSource ad service; no real ads are loaded or shown.
using System;

public class IronSource
{
    public static readonly IronSource Agent = new IronSource();

    bool interstitialReady;
    bool rewardedVideoAvailable;

    public static string unityVersion() { return "stand-in"; }

    public string getAdvertiserId() { return "00000000-0000-0000-0000-000000000000"; }
    public void validateIntegration() { }
    public void setUserId(string userId) { }
    public void onApplicationPause(bool isPaused) { }

    /// <summary>
    /// Here rewarded video is available from init on, announced within the call and never
    /// withdrawn; the ironSource SDK reports availability as ads load and are used.
    /// </summary>
    public void init(string appKey)
    {
        rewardedVideoAvailable = true;
        IronSourceEvents.RewardedVideoAvailabilityChanged(true);
    }

    public bool isInterstitialReady() { return interstitialReady; }

    /// <summary>
    /// Loading completes within the call here; the SDK loads over the network and raises the ready
    /// or load-failed event later.
    /// </summary>
    public void loadInterstitial()
    {
        Console.WriteLine("[ironSource] interstitial load requested");
        interstitialReady = true;
        IronSourceEvents.InterstitialReady();
    }

    /// <summary>
    /// Here the opened, succeeded and closed events all fire within this call; the SDK raises
    /// closed only when the user dismisses the ad.
    /// </summary>
    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            IronSourceEvents.InterstitialShowFailed(new IronSourceError(509, "No ads to show"));
            return;
        }
        interstitialReady = false;
        Console.WriteLine("[ironSource] interstitial shown");
        IronSourceEvents.InterstitialShown();
    }

    public bool isRewardedVideoAvailable() { return rewardedVideoAvailable; }

    public void showRewardedVideo()
    {
        if (!rewardedVideoAvailable)
        {
            IronSourceEvents.RewardedVideoShowFailed(new IronSourceError(509, "No ads to show"));
            return;
        }
        Console.WriteLine("[ironSource] rewarded video shown");
        IronSourceEvents.RewardedVideoShown(new IronSourcePlacement("Virtual Item", 1));
    }
}

public class IronSourceConfig
{
    public static readonly IronSourceConfig Instance = new IronSourceConfig();

    internal bool ClientSideCallbacks { get; private set; }

    public void setClientSideCallbacks(bool status) { ClientSideCallbacks = status; }
}

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int code, string description)
    {
        this.code = code;
        this.description = description;
    }

    public int getCode() { return code; }
    public string getDescription() { return description; }
}

public class IronSourcePlacement
{
    readonly string rewardName;
    readonly int rewardAmount;

    public IronSourcePlacement(string rewardName, int rewardAmount)
    {
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public int getRewardAmount() { return rewardAmount; }
    public string getRewardName() { return rewardName; }
}

#pragma warning disable CS0067
public static class IronSourceEvents
{
    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;

    internal static void InterstitialReady() { onInterstitialAdReadyEvent?.Invoke(); }
    internal static void InterstitialShowFailed(IronSourceError e) { onInterstitialAdShowFailedEvent?.Invoke(e); }

    internal static void InterstitialShown()
    {
        onInterstitialAdOpenedEvent?.Invoke();
        onInterstitialAdShowSucceededEvent?.Invoke();
        onInterstitialAdClosedEvent?.Invoke();
    }

    internal static void RewardedVideoAvailabilityChanged(bool available) { onRewardedVideoAvailabilityChangedEvent?.Invoke(available); }
    internal static void RewardedVideoShowFailed(IronSourceError e) { onRewardedVideoAdShowFailedEvent?.Invoke(e); }

    internal static void RewardedVideoShown(IronSourcePlacement placement)
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdStartedEvent?.Invoke();
        onRewardedVideoAdEndedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}
