/*
 * Picks the Android AdMob interstitial and rewarded unit IDs, loads those ads, and reloads them
 * after each close or, for rewarded, after a failed load. Setup waits in Update until both
 * ApiCall.isApiReady and this component's ApiReady flag are true. _start then chooses the IDs from
 * the API data or from the built-in arrays and passes the USA-based consent flag to Unity Ads. On
 * the first run it also wires and loads the rewarded ad, and on every run it loads a new
 * interstitial. Rewards are forwarded to Controller.AfterRewarded.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds.Api.Mediation.UnityAds;
public class AdController : SingletonComponent<AdController>
{
    /// <summary>
    /// Counts nothing in the shown code.
    /// </summary>
    int rewardedAdCounter = 0;
    string androidTestDeviceId = "TEST_DEVICE_ID_1";
    string androidTestDeviceId2 = "TEST_DEVICE_ID_2";

    /// <summary>
    /// Indexed by the API's ad-unit number, or by its offline country number when the API response
    /// is not Ok; an index past the third entry throws IndexOutOfRangeException.
    /// </summary>
    string[] admobAndroidInterstitialID = { "ADMOB_ANDROID_INTERSTITIAL_ID_1",
        "ADMOB_ANDROID_INTERSTITIAL_ID_2",
        "ADMOB_ANDROID_INTERSTITIAL_ID_3"};

    string[] admobIOSInterstitialID = { "ADMOB_IOS_INTERSTITIAL_ID_1",
        "ADMOB_IOS_INTERSTITIAL_ID_2",
        "ADMOB_IOS_INTERSTITIAL_ID_3"};

    string[] admobAndroidRewardedID = { "ADMOB_ANDROID_REWARDED_ID_1",
        "ADMOB_ANDROID_REWARDED_ID_2",
        "ADMOB_ANDROID_REWARDED_ID_3"};

    string[] admobIOSRewardedID = { "",
        "ADMOB_IOS_REWARDED_ID_2",
        ""};

    InterstitialAd admobInterstitialAd;
    RewardBasedVideoAd admobRewardVideo;

    string _mainAdmobInterstitialId = "";
    string _mainAdmobRewardedId = "";
    string applovinSdkKey = "APPLOVIN_SDK_KEY";
    bool firstStart;

    [HideInInspector] public bool AdmobAdClicked;
    [HideInInspector] public bool ApplovinAdClicked;
    [HideInInspector] public bool ApiReady;

    void Start()
    {
        // Makes the first _start call run the full setup; _start clears it so later calls only
        // reload the interstitial.
        firstStart = true;

        MobileAds.Initialize("ADMOB_APP_ID");
    }

    void Update()
    {
        if (SingletonComponent<ApiCall>.Instance.isApiReady && ApiReady)
        {
            // Cleared before _start so each time ApiReady is set, setup runs once rather than
            // every frame.
            ApiReady = false;
            _start(firstStart);
        }
    }

    private void _start(bool first)
    {
        if (first)
        {
            firstStart = false;
            // A response that is not Ok skips the API lists and indexes the built-in arrays by
            // AndroidOfflineAdCountry.
            if (SingletonComponent<ApiCall>.Instance.JData.Ok)
            {
                if (SingletonComponent<ApiCall>.Instance.JData.AndroidUnitFromApi)
                {
                    // Both IDs share one index, so the API's interstitial and rewarded lists must
                    // line up entry by entry.
                    _mainAdmobInterstitialId = SingletonComponent<ApiCall>.Instance.JData.AdmobAndroidAdUnits[SingletonComponent<ApiCall>.Instance.JData.AndroidAdUnitNumber];
                     _mainAdmobRewardedId = SingletonComponent<ApiCall>.Instance.JData.AdmobAndroidRewardedAdUnits[SingletonComponent<ApiCall>.Instance.JData.AndroidAdUnitNumber];
                }
                else
                {
                    // For example, with AndroidUnitFromApi false and AndroidAdUnitNumber 1, the
                    // IDs become the second entries of the two Android arrays.
                    _mainAdmobInterstitialId = admobAndroidInterstitialID[SingletonComponent<ApiCall>.Instance.JData.AndroidAdUnitNumber];
                    _mainAdmobRewardedId = admobAndroidRewardedID[SingletonComponent<ApiCall>.Instance.JData.AndroidAdUnitNumber];
                }

            }
            else
            {
                _mainAdmobInterstitialId = admobAndroidInterstitialID[SingletonComponent<ApiCall>.Instance.JData.AndroidOfflineAdCountry];
                _mainAdmobRewardedId = admobAndroidRewardedID[SingletonComponent<ApiCall>.Instance.JData.AndroidOfflineAdCountry];
            }

            // The USA flag is passed as the GDPR consent value for the Unity Ads mediation
            // adapter.
            if (SingletonComponent<AdShowController>.Instance.USA)
            {
                UnityAds.SetGDPRConsentMetaData(true);
            }
            else
            {
                UnityAds.SetGDPRConsentMetaData(false);
            }

            // Only on the first run, so the rewarded-ad handlers are subscribed once to the shared
            // RewardBasedVideoAd instance.
            setupAdmobRewardedVideoAd();
            getAdmobRewardedVideoAd();
        }
        // Runs on every _start call, including the one made when an interstitial closes.
        getAdmobInterstitialAd();
    }

    #region admob interstitial

    void getAdmobInterstitialAd()
    {
        // Each load creates a new InterstitialAd object, so the previous one is destroyed before
        // its reference is replaced.
        if (admobInterstitialAd != null)
        {
            admobInterstitialAd.Destroy();
        }

        admobInterstitialAd = new InterstitialAd(_mainAdmobInterstitialId);

        AdRequest request;
        // Outside the USA, the AdMob "npa" extra set to "1" asks for non-personalized ads.
        if (!SingletonComponent<AdShowController>.Instance.USA)
        {
            request = new AdRequest.Builder().AddTestDevice(androidTestDeviceId).AddTestDevice(androidTestDeviceId2).AddExtra("npa", "1").Build();
        }
        else
        {
            request = new AdRequest.Builder().AddTestDevice(androidTestDeviceId).AddTestDevice(androidTestDeviceId2).Build();
        }

        admobInterstitialAd.LoadAd(request);
        admobInterstitialAd.OnAdLeavingApplication += admobInterstitialAd_OnAdLeavingApplication;
        admobInterstitialAd.OnAdClosed += admobInterstitialAd_OnAdClosed;
        admobInterstitialAd.OnAdFailedToLoad += admobInterstitialAd_OnAdFailedToLoad;
        admobInterstitialAd.OnAdLoaded += admobInterstitialAd_OnAdLoaded;
    }

    void admobInterstitialAd_OnAdClosed(object sender, System.EventArgs e)
    {
        // Passing false only reloads the interstitial for the next Show call.
        _start(false);
    }

    void admobInterstitialAd_OnAdLeavingApplication(object sender, System.EventArgs e)
    {
        // Marks AdMob as the source of the latest click that left the app.
        AdmobAdClicked = true;
        ApplovinAdClicked = false;
    }

    void admobInterstitialAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
    }

    void admobInterstitialAd_OnAdLoaded(object sender, System.EventArgs e)
    {
    }

    #endregion

    #region admob rewarded ad

    void setupAdmobRewardedVideoAd()
    {
        MobileAds.Initialize("ADMOB_APP_ID");
        // RewardBasedVideoAd is a single shared instance, so the ad unit ID is given on each
        // LoadAd call rather than here.
        admobRewardVideo = RewardBasedVideoAd.Instance;
        admobRewardVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        admobRewardVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        admobRewardVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        admobRewardVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        admobRewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        admobRewardVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        admobRewardVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }
    void getAdmobRewardedVideoAd()
    {
        AdRequest request;
        if (!SingletonComponent<AdShowController>.Instance.USA)
        {
            request = new AdRequest.Builder().AddTestDevice(androidTestDeviceId).AddTestDevice(androidTestDeviceId2).AddExtra("npa", "1").Build();
        }
        else
        {
            request = new AdRequest.Builder().AddTestDevice(androidTestDeviceId).AddTestDevice(androidTestDeviceId2).Build();
        }

        admobRewardVideo.LoadAd(request, _mainAdmobRewardedId);

    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // do whenever Failed to load
        getAdmobRewardedVideoAd();
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // A shown rewarded ad is used up, so a new one is requested for the next show.
        getAdmobRewardedVideoAd();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        afterRewarded();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }

    #endregion

    void afterRewarded()
    {
        SingletonComponent<Controller>.Instance.AfterRewarded();
    }

    /// <summary>
    /// Throws NullReferenceException if called before _start has created the first interstitial;
    /// AdShowController first checks readiness, which reads the same field.
    /// </summary>
    public void ShowAdmobInterstitial()
    {
        admobInterstitialAd.Show();
    }

    public bool AdmobInterstitialIsReady()
    {
        if (admobInterstitialAd.IsLoaded())
        {
            return true;
        }
        return false;
    }

    public bool RewardedAdReady()
    {
        if (admobRewardVideo.IsLoaded())
        {
            return true;
        }
        return false;
    }

    public void ShowRewardedAd()
    {
        // Does nothing when no ad is loaded, so callers get no signal that nothing was shown.
        if (admobRewardVideo.IsLoaded())
        {
            admobRewardVideo.Show();
        }
    }
}
