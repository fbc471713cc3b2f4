// Stand-in for the interstitial shown before the level map: no ad network exists here, so
// no ad ever shows.
public class InterstitialAdForLevelScript : AdStandIn<InterstitialAdForLevelScript>
{
    /// <summary>
    /// No ad to wait for, so the menu goes on at once.
    /// </summary>
    public void ShowInterstitial()
    {
        MenuController.instance.PlayGameAfterAd();
    }
}
