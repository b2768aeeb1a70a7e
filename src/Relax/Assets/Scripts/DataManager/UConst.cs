/// <summary>
/// Constants shared across the game: the level count, a star key format whose {0} takes the level,
/// audio clip names, resource folder paths, prefab and item names, and Umeng event names for
/// rewarded video from three ad networks. Level_Count (40) bounds level indices; for example,
/// ResultUI shows Next and Skip only while curLevel + 1 &lt; 40.
/// </summary>
public class UConst
{
    public const int Level_Count = 40;
    public const string Key_LevelStar = "star_level{0}";

    #region sound  define
    public const string Sound_btn1 = "Audio_btn";
    public const string Sound_error = "Audio_error";
    public const string Sound_clock = "Audio_clock";
    public const string Sound_star = "Audio_star";
    public const string Sound_Win = "win";
    public const string Sound_Lose = "lose";
    public const string Sound_Timeup = "timeup";
    #endregion

    public const string TipDataImagePath = "UI/Art/AdsImage/";
    public const string HKeyGameIconPath = "UI/Art/ICON/";

    public const string EnterGameNumber = "EnterGameNumber_u";

    public const string APP_ID = "";

    #region Prefab Path Define
    public const string AdsPanel_PrefabName = "AdsPanel";
    public const string MessageBoxUI_PrefabName = "MessageBoxUI";
    public const string MessageTipUI_PrefabName = "MessageTipUI";
    #endregion

    #region Item Define
    public const string Item_HKeyGameItem = "HKeyGameItem";
    #endregion

    #region Umeng Event Define
    public const string UM_Event_RewardVideo_UnityAds = "RewardVideo_UnityAds";
    public const string UM_Event_RewardVideo_Admob = "RewardVideo_Admob";
    public const string UM_Event_RewardVideo_GDT = "RewardVideo_GDT";
    #endregion
}
