// Stand-in for the GDT (Tencent) ad SDK (GadSDK): only the members this game calls; not the SDK's
// code. No ads are fetched: it prints what it does, and a reward video plays to its end.
using System;
using UnityEngine;

public enum EGadState
{
    VideoReward,
    VideoError
}

public class GadSDK : Singleton<GadSDK>
{
    private bool interstitialLoaded;

    /// <summary>
    /// Loads and plays a reward video, which plays to its end and rewards the player.
    /// </summary>
    public void LoadRewardVideoAD(Action<EGadState> callback)
    {
        Debug.Log("[Gad] reward video loaded and shown");
        Debug.Log("[Gad] reward video rewarded");
        if (callback != null)
        {
            callback(EGadState.VideoReward);
        }
    }

    public void LoadInterstitialADV2()
    {
        interstitialLoaded = true;
        Debug.Log("[Gad] interstitial loaded");
    }

    /// <summary>
    /// Shows the loaded interstitial, if there is one; it must then be loaded again.
    /// </summary>
    public void ShowInterstitialADV2()
    {
        if (!interstitialLoaded)
        {
            Debug.Log("[Gad] no interstitial loaded");
            return;
        }
        interstitialLoaded = false;
        Debug.Log("[Gad] interstitial shown");
    }
}
