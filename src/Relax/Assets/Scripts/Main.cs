using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where the game is published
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
/// The app's root object: channel, version and promoted games
/// </summary>
public class Main : Singleton<Main>
{
    public EChannelType channelType;
    public string showVersion;
    public string bundleId;
    public List<HKeyGameData> hkeyGameDatas = new List<HKeyGameData>();

    /// <summary>
    /// Opens the game's page in the store app, or on the web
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
        if (hkeyGameDatas == null || hkeyGameDatas.Count < 1)
        {
            return null;
        }
        return hkeyGameDatas[Random.Range(0, hkeyGameDatas.Count)];
    }
}
