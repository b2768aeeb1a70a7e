// Stand-in for the Umeng analytics SDK (UmengSDK): only the members this game calls; not Umeng's
// code. Nothing is sent: it prints each event.
using UnityEngine;

public class UmengSDK : Singleton<UmengSDK>
{
    public void Event(string eventId)
    {
        Debug.Log("[Umeng] event " + eventId);
    }

    public void StartLevel(string level)
    {
        Debug.Log("[Umeng] start level " + level);
    }

    public void FinishLevel(string level)
    {
        Debug.Log("[Umeng] finish level " + level);
    }

    public void FailLevel(string level)
    {
        Debug.Log("[Umeng] fail level " + level);
    }
}
