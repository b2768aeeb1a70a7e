/*
 * Holds the channel, shown version and bundle id; OpenCurGameOnMarket opens the Google Play page
 * for bundleId in a browser or the store app, and GetRandomHKeyGameData picks an entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 发布渠道
/// </summary>
public enum EChannelType
{
    GooglePlay,
    Admob,
    Game4399,
    STARKBAR,
    Jinli
}

/// <summary>
/// 游戏入口：渠道、版本、推荐游戏
/// </summary>
public class Main : Singleton<Main>
{
    public EChannelType channelType;
    public string showVersion;
    public string bundleId;
    public List<HKeyGameData> hkeyGameDatas = new List<HKeyGameData>();

    /// <summary>
    /// 打开本游戏的商店页面
    /// </summary>
    public void OpenCurGameOnMarket(bool isWeb)
    {
        string url;
        if (isWeb)
        {
            url = string.Format("https://play.google.com/store/apps/details?id={0}", bundleId);
        }
        else
        {
            url = string.Format("market://details?id={0}", bundleId);
        }
        Application.OpenURL(url);
    }

    public HKeyGameData GetRandomHKeyGameData()
    {
        // A null or empty list gives null, so callers must check.
        if (hkeyGameDatas == null || hkeyGameDatas.Count < 1)
        {
            return null;
        }
        // Int Range excludes its max, so with 3 entries the index is 0, 1 or 2.
        return hkeyGameDatas[Random.Range(0, hkeyGameDatas.Count)];
    }
}
