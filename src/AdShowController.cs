/*
 * Gives other code one entry point for showing ads: the calls go to AdController, and NoADS blocks
 * interstitials only, not rewarded ads. The USA flag here is also read by AdController to choose
 * its consent settings.
 */
using UnityEngine;

public class AdShowController : SingletonComponent<AdShowController>
{
    [HideInInspector] public bool USA;
    [HideInInspector] public bool NoADS;

    public bool RewardedAdReady()
    {
        return SingletonComponent<AdController>.Instance.RewardedAdReady();
    }

    public void ShowRewardedAd()
    {
        SingletonComponent<AdController>.Instance.ShowRewardedAd();
    }

    public void ShowInterstitial()
    {

        if (!NoADS && SingletonComponent<AdController>.Instance.AdmobInterstitialIsReady())
        {
            SingletonComponent<AdController>.Instance.ShowAdmobInterstitial();
        }
    }
}
