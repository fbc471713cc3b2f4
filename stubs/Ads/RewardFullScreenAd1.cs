// Stand-in for a rewarded ad in the shop: no ad network exists here, so no ad ever shows.
public class RewardFullScreenAd1 : AdStandIn<RewardFullScreenAd1>
{
    /// <summary>
    /// No ad and no reward; the shop's error text says so.
    /// </summary>
    public void ShowInterstitial(int index)
    {
        RewardAdsManager.instance.tvErrorText.text = "No ad available";
    }
}
