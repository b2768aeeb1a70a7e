// Stand-in for the game's ad SDK switchboard (SDKManager): which ad services are on; not the SDK's code.
using UnityEngine;

public class SDKManager : Singleton<SDKManager>
{
    public bool Admob = true;
    public bool Gad = false;
    public bool UnityAds = false;
}
