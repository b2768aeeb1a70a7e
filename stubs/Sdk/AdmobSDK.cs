// Stand-in for the AdMob ad SDK (AdmobSDK, admob.AdmobEvent): only the members this game calls; not
// AdMob's code. No ads are fetched: it prints what it does, and a reward video plays to its end.
using System;
using UnityEngine;

namespace admob
{
    public class AdmobEvent
    {
        public const string onRewarded = "onRewarded";
    }
}

public enum EAdmobType
{
    RewardBasedVideo
}

public class AdmobSDK : Singleton<AdmobSDK>
{
    private bool rewardVideoLoaded;
    private bool interstitialLoaded;

    public bool IsRewardVideoReady()
    {
        return rewardVideoLoaded;
    }

    public void LoadRewardVideo()
    {
        rewardVideoLoaded = true;
        Debug.Log("[Admob] reward video loaded");
    }

    /// <summary>
    /// Shows a reward video, which plays to its end and rewards the player.
    /// </summary>
    public void ShowRewardVideo(Action<EAdmobType, string> callback)
    {
        Debug.Log("[Admob] reward video shown");
        rewardVideoLoaded = false;
        Debug.Log("[Admob] reward video rewarded");
        if (callback != null)
        {
            callback(EAdmobType.RewardBasedVideo, admob.AdmobEvent.onRewarded);
        }
    }

    public void LoadInterstitial()
    {
        interstitialLoaded = true;
        Debug.Log("[Admob] interstitial loaded");
    }

    /// <summary>
    /// Shows the loaded interstitial, if there is one; it must then be loaded again.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (!interstitialLoaded)
        {
            Debug.Log("[Admob] no interstitial loaded");
            return false;
        }
        interstitialLoaded = false;
        Debug.Log("[Admob] interstitial shown");
        return true;
    }
}
