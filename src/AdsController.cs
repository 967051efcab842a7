/*
 * Wraps the IronSource ad SDK as one persistent object that loads and shows interstitials and
 * rewarded videos. The first instance to wake becomes mInstance and survives scene loads, and
 * later ones destroy themselves. Start configures and initializes the SDK, subscribes logging
 * handlers to its events, and schedules the first interstitial load two seconds later. An
 * interstitial is requested again after each close or when a show finds none ready, and a
 * completed rewarded video reports to GameUIManage when it exists.
 */
using UnityEngine;


public class AdsController : MonoBehaviour {

    public static AdsController mInstance;
    public static string uniqueUserId = "demoUserUnity";
    public static string appKey = "YOUR_IRONSOURCE_APP_KEY";

    /// <summary>
    /// Static, so once the first instance wakes it stays set for the rest of the session.
    /// </summary>
    static bool hasOne = false;
    void Awake()
    {
        Debug.Log("Ads Awake");
        if (hasOne)
        {
            Debug.Log("Ads Awake - has one");
            // DestroyImmediate followed by return keeps the duplicate from replacing mInstance or
            // being kept across scenes.
            DestroyImmediate(gameObject);
            return;
        }
        hasOne = true;
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
        IronSourceConfig.Instance.setClientSideCallbacks(true);

        string id = IronSource.Agent.getAdvertiserId();
        Debug.Log("unity-script: IronSource.Agent.getAdvertiserId : " + id);
        
        Debug.Log("unity-script: IronSource.Agent.validateIntegration");
        IronSource.Agent.validateIntegration();

        Debug.Log("unity-script: unity version" + IronSource.unityVersion());

        Debug.Log(appKey);

        // Handlers are added here and are not removed anywhere in this class.
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;

        Debug.Log("unity-script: IronSource.Agent.init");
        IronSource.Agent.setUserId(uniqueUserId);
        IronSource.Agent.init(appKey);
        Invoke("LoadInterstitial", 2f);
    }

    void Update()
    {
    }

    void OnApplicationPause(bool isPaused)
    {
        Debug.Log("unity-script: OnApplicationPause = " + isPaused);
        // Tells the SDK each time the app is paused or resumed.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    public void LoadInterstitial()
    {
        Debug.Log("unity-script: LoadInterstitial");
        // Requests a new interstitial only when none is ready, so repeated calls do not start
        // extra loads.
        if (!IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.loadInterstitial();
        }
    }

    public void ShowInterstitial(int rateArg)
    {
        // Players who bought ad removal never get interstitials; this check comes before anything
        // else.
        if (UserDataManagement.GetHasBuyRemoveAds())
            return;

        Debug.Log("unity-script: showInterstitial");
        if(IronSource.Agent.isInterstitialReady())
        {
            // Integer Random.Range excludes its upper bound, giving 0 to 999, so rateArg is a
            // chance out of 1000: 250 shows 25% of the time, 1000 or more always, 0 or less never.
            // A ready ad that loses the roll stays loaded for the next call.
            if(Random.Range(0,1000) < rateArg)
            {
                Debug.Log("unity-script: showInterstitial");
                IronSource.Agent.showInterstitial();
            }            
        }
        else
        {
            Debug.Log("unity-script: IronSource.Agent.isInterstitialReady - False");
            // When nothing is ready this call shows nothing and only starts a load for a later
            // call.
            LoadInterstitial();
        }        
    }

    //Interstitial
    void InterstitialAdReadyEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdReadyEvent");
    }

    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got InterstitialAdLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
    }

    void InterstitialAdShowSucceededEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdShowSucceededEvent");
    }

    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got InterstitialAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    void InterstitialAdClickedEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdClickedEvent");
    }

    void InterstitialAdOpenedEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdOpenedEvent");
    }

    void InterstitialAdClosedEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdClosedEvent");
        // Reloading right after a close lets the next ShowInterstitial find an ad ready.
        LoadInterstitial();
    }

    void InterstitialAdRewardedEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdRewardedEvent");
    }

    //Video
    public void ShowRewardedVideo()
    {
        Debug.Log("unity-script: ShowRewardedVideo");
        // Shows only if the SDK reports a video available; otherwise it just logs, with no load or
        // retry here.
        if(IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
        else
        {
            Debug.Log("unity-script: IronSource.Agent.isRewardedVideoAvailable - False");
        }
    }

    void RewardedVideoAvailabilityChangedEvent(bool canShowAd)
    {
        Debug.Log("unity-script: I got RewardedVideoAvailabilityChangedEvent, value = " + canShowAd);
    }
    /**
 * Invoked when the RewardedVideo ad view has opened.
 * Your Activity will lose focus. Please avoid performing heavy 
 * tasks till the video is closed.
 */
    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdOpenedEvent");
    }
    /**
	 * Invoked when the user completed the video and should be rewarded. 
	 * If using server-to-server callbacks you may ignore this events and wait for the callback from the ironSource server.
	 * 
	 * @param placement - placement object which contains the reward data
	 * 
	 */
    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        Debug.Log("unity-script: I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());

        // The reward is passed on only when a GameUIManage instance exists; otherwise it is only
        // logged.
        if(GameUIManage.mInstance != null)
        {
            GameUIManage.mInstance.LookAdsSucess();
        }
    }

    /**
	 * Invoked when the RewardedVideo ad view is about to be closed.
	 * Your activity will now regain its focus.
	 */
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdClosedEvent");
    }

    /**
	 * Invoked when the video ad starts playing. 
	 */
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdStartedEvent");
    }

    /**
	 * Invoked when the video ad finishes plating. 
	 */
    void RewardedVideoAdEndedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdEndedEvent");
    }

    /**
	 * Invoked when the video ad fails to show.
	 * @param description - string - contains information about the failure.
	 */
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    // Indicates that the ad has been clicked
    void RewardedVideoAdClickedEvent(IronSourcePlacement ssp)
    {
        Debug.Log("unity-script: I got RewardedVideoAdClickedEvent, name = " + ssp.getRewardName());
    }
}
