// Stand-in for the Unity Ads SDK (UnityAdsSDK, UnityEngine.Advertisements.ShowResult): only the
// members this game calls; not Unity Ads' code. No ads are fetched: it prints what it does, and a
// video plays to its end.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}

public class UnityAdsSDK : Singleton<UnityAdsSDK>
{
    public bool AdsIsReady()
    {
        return true;
    }

    /// <summary>
    /// Shows a video, which plays to its end.
    /// </summary>
    public void ShowUnityAds(Action<ShowResult> callback)
    {
        Debug.Log("[UnityAds] video shown");
        Debug.Log("[UnityAds] video finished");
        if (callback != null)
        {
            callback(ShowResult.Finished);
        }
    }
}
