// Stand-in bases for the ad scripts: no ad network exists here, so no ad ever shows.
using UnityEngine;

/// <summary>
/// One instance of each ad script, kept across scenes; later copies are destroyed.
/// </summary>
public abstract class AdStandIn<T> : MonoBehaviour where T : AdStandIn<T>
{
    public static T instance;

    void Awake()
    {
        MakeSingleton();
    }

    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = (T)this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}

/// <summary>
/// The shop's rewarded ads: no ad and no reward; the shop's error text says so.
/// </summary>
public abstract class RewardAdStandIn<T> : AdStandIn<T> where T : RewardAdStandIn<T>
{
    public void ShowInterstitial(int index)
    {
        RewardAdsManager.instance.tvErrorText.text = "No ad available";
    }
}
