// Stand-in for the interstitial shown before a level loads: no ad network exists here, so
// no ad ever shows.
using UnityEngine;

public class InterstitialAdForRestartLevel : AdStandIn<InterstitialAdForRestartLevel>
{
    public void ShowInterstitial()
    {
        Debug.Log("No ad network: no ad is shown.");
    }
}
