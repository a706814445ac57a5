// Stand-in for the ad service (interstitial and rewarded ads), the push service and the analytics
// service: they can't be had here. Each prints what the game registers or shows; an ad loads
// unless its unit id is empty, and the load is reported in the next frame, as the service would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("Ads: initialized " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The test device and extras are ignored in this stub; the real builder records them
            /// in the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public abstract class AdBase
    {
        protected string unitId;
        protected bool showing;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // the game attaches it; nobody leaves the application here
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        protected void Load(string id)
        {
            unitId = id;
            loaded = false;
            Host.Later(() =>
            {
                if (string.IsNullOrEmpty(unitId))
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: empty ad unit id" });
                else
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded() => loaded;

        protected bool Open(string kind)
        {
            if (!loaded)
                return false;
            loaded = false;
            Debug.Log("Ads: " + kind + " shown: " + unitId);
            showing = true;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close()
        {
            showing = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load(unitId);

        public void Show()
        {
            // Here the interstitial opens and closes within this call; a real one stays up until
            // the user dismisses it.
            if (Open("interstitial"))
                Close();
        }

        // Destroying the ad that is on screen breaks it, as on a device.
        public void Destroy()
        {
            if (showing)
                Debug.Log("Ads: interstitial destroyed while on screen: " + unitId);
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
        internal static void Reset() => Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        public void Show()
        {
            if (!Open("rewarded video"))
                return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward comes at once with a fixed type and amount; in the real SDK it follows a
            // watched video and uses the ad unit's settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        public static void SetGDPRConsentMetaData(bool consent) => Debug.Log("Ads: GDPR consent " + consent);
    }
}

namespace UnityEngine.Analytics
{
    public static class DataPrivacy
    {
        /// <summary>
        /// This stub calls success at once with a fixed address and never calls failure, unlike the
        /// real asynchronous fetch.
        /// </summary>
        public static void FetchPrivacyUrl(Action<string> success, Action<string> failure = null) =>
            success("https://data-privacy.example/" + Host.GameName);
    }

    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var pairs = new List<string>();
            foreach (var pair in eventData)
                pairs.Add(pair.Key + "=" + pair.Value);
            Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", pairs));
        }
    }
}

public class OneSignal
{
    public delegate void NotificationReceived(object notification);

    public static UnityBuilder StartInit(string appId, NotificationReceived notificationReceived = null) => new UnityBuilder { appId = appId };

    public class UnityBuilder
    {
        internal string appId;
        Dictionary<string, bool> settings = new Dictionary<string, bool>();

        public UnityBuilder Settings(Dictionary<string, bool> settings)
        {
            this.settings = settings;
            return this;
        }

        public void EndInit()
        {
            var pairs = new List<string>();
            foreach (var pair in settings)
                pairs.Add(pair.Key + "=" + pair.Value);
            Debug.Log("Push: registered app " + appId + " (" + string.Join(", ", pairs) + ")");
        }
    }
}
