/*
 * Runs start-up and ad handling. Start loads level and score data, sets canvas scaling and shows
 * the main UI, then sets tween positions 0.1 seconds later. A rewarded-video request stores its
 * callback in a field. It then picks a provider from the channel and the SDK flags. If the first
 * provider errors, the ad falls back to Unity Ads. The callback runs only from the async provider
 * results. Interstitials prefer Admob over Gad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏控制器
/// 游戏逻辑与界面相连的中枢
/// </summary>
public class GameCtrl : Singleton<GameCtrl>
{
    public GameState gameState;

    #region 初始化
    void Start()
    {
        // Level data and score data are loaded before any UI is shown, so panels opened later can
        // read them.
        Singleton<LevelManager>.Instance.InitLevelData();
        Singleton<LevelManager>.Instance.InitLevelScoreData();
        Singleton<UICtrl>.Instance.SetCanvasScaler();
        // LateStart runs 0.1 seconds after this frame, after the canvas scaler is set and the main
        // UI is shown.
        Invoke("LateStart", 0.1f);
        Singleton<UICtrl>.Instance.mainUI.Show();
    }

    /// <summary>
    /// Both calls capture the starting positions that the time/progress bar and the level UI tween
    /// from.
    /// </summary>
    void LateStart()
    {
        Singleton<UICtrl>.Instance.timeAndProgress.InitTweenPos();
        Singleton<UICtrl>.Instance.levelUI.InitTweenPos();
    }

    void Update()
    {

    }
    #endregion

    public delegate void RewardVideoCallBack();
    /// <summary>
    /// This field is shared between ShowRewardVideo and the async SDK callbacks. Each new request
    /// overwrites it, so only the latest requester is rewarded. The Gad and Admob paths set it to
    /// null after invoking it.
    /// </summary>
    RewardVideoCallBack rewardVideoCallBack;

    /// <summary>
    /// GooglePlay always uses Admob. Other channels use Gad when its flag is on, else Admob. A Gad
    /// VideoError falls through to Unity Ads.
    /// </summary>
    public void ShowRewardVideo(RewardVideoCallBack callback)
    {
        rewardVideoCallBack = callback;
        if (Singleton<Main>.Instance.channelType == EChannelType.GooglePlay)
        {
            ShowAdmobVideo();
        }
        else
        {
            if (Singleton<SDKManager>.Instance.Gad == true)
            {
                Singleton<GadSDK>.Instance.LoadRewardVideoAD((stateAD) =>
                {
                    switch (stateAD)
                    {
                        case EGadState.VideoReward:
                            rewardVideoCallBack();
                            rewardVideoCallBack = null;
                            Singleton<UmengSDK>.Instance.Event("RewardVideo_GDT");
                            break;
                        case EGadState.VideoError:
                            ShowUnityVideoAds();
                            break;
                    }
                });
            }
            else
            {
                ShowAdmobVideo();
            }
        }
    }

    /// <summary>
    /// This does nothing unless the UnityAds flag is set. The reward runs only on Finished. Skipped
    /// and Failed both show a two-second tip, and an ad that is not ready shows a different tip.
    /// This path does not set the callback field to null.
    /// </summary>
    void ShowUnityVideoAds()
    {
        if (Singleton<SDKManager>.Instance.UnityAds == true)
        {
            if (Singleton<UnityAdsSDK>.Instance.AdsIsReady())
            {
                Singleton<UnityAdsSDK>.Instance.ShowUnityAds((showResult) =>
                {
                    if (showResult == ShowResult.Finished)
                    {
                        rewardVideoCallBack();
                        Singleton<UmengSDK>.Instance.Event("RewardVideo_UnityAds");
                    }
                    else if (showResult == ShowResult.Skipped)
                    {
                        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip("广告播放失败", 2f);
                    }
                    else if (showResult == ShowResult.Failed)
                    {
                        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip("广告播放失败", 2f);
                    }

                });
            }
            else
            {
                Singleton<UIManager>.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip("广告还没准备好", 2f);
            }
        }
    }

    /// <summary>
    /// Only a RewardBasedVideo onRewarded event pays out, with a null check. Any non-reward-video
    /// ad type switches to Unity Ads.
    /// </summary>
    void ShowAdmobVideo()
    {
        Singleton<AdmobSDK>.Instance.ShowRewardVideo((adType, cbString) =>
        {
            if (adType == EAdmobType.RewardBasedVideo)
            {
                if (cbString == admob.AdmobEvent.onRewarded)
                {
                    Singleton<UmengSDK>.Instance.Event("RewardVideo_Admob");
                    if (rewardVideoCallBack != null)
                    {
                        rewardVideoCallBack();
                    }
                    rewardVideoCallBack = null;
                }
            }
            else
            {
                ShowUnityVideoAds();
            }
        });

    }

    public void LoadRewardVideo()
    {
        // Preloading applies only to the GooglePlay and Jinli channels, and only when Admob has no
        // video ready.
        if (Singleton<Main>.Instance.channelType == EChannelType.GooglePlay || Singleton<Main>.Instance.channelType == EChannelType.Jinli)
        {
            if (Singleton<AdmobSDK>.Instance.IsRewardVideoReady() == false)
            {
                Singleton<AdmobSDK>.Instance.LoadRewardVideo();
            }
        }
    }

    /// <summary>
    /// This reports not ready whatever state the SDKs are in.
    /// </summary>
    public bool IsRewardVideoReady()
    {
        return false;
    }

    public void ShowBanner()
    {
    }

    /// <summary>
    /// Admob returns its own result. The Gad branch shows an ad but still returns false.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (Singleton<SDKManager>.Instance.Admob == true)
        {
            return Singleton<AdmobSDK>.Instance.ShowInterstitial();
        }
        else if (Singleton<SDKManager>.Instance.Gad == true)
        {
            Singleton<GadSDK>.Instance.ShowInterstitialADV2();
        }
        return false;
    }

    /// <summary>
    /// Same priority as ShowInterstitial: Admob first, then Gad.
    /// </summary>
    public void LoadInterstitial()
    {
        if (Singleton<SDKManager>.Instance.Admob == true)
        {
            Singleton<AdmobSDK>.Instance.LoadInterstitial();
        }
        else if (Singleton<SDKManager>.Instance.Gad == true)
        {
            Singleton<GadSDK>.Instance.LoadInterstitialADV2();
        }
    }
}
