// Stand-in for the interstitial shown on a completed level: no ad network exists here, so
// no ad ever shows.
using UnityEngine;

public class InterstitialAdForNextLevel : AdStandIn<InterstitialAdForNextLevel>
{
    public void ShowInterstitial()
    {
        Debug.Log("No ad network: no ad is shown.");
    }
}
