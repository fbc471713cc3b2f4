// Stand-in for a rewarded ad in the shop: no ad network exists here, so no ad ever shows.
public class RewardFullScreenAd : RewardAdStandIn<RewardFullScreenAd> { }
