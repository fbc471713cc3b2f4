/*
 * Checks a first and a later launch. The first launch wipes preset values, seeds defaults and goes
 * from Splash to SpinWindow. A later launch keeps stored values and reaches MainMenu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstLaunchSeedsDefaultsAndOpensSpinWindowThenALaterLaunchReachesMainMenu()
    {
        Launch(("Total Coins", 50), ("Level2", 1));
        Assert.False(PlayerPrefs.HasKey("Level2"));
        // The -1 fallback makes any missing key fail the check. The preset 50 coins come back as
        // the default 0.
        Assert.Equal(new[] { 3, 1, 1, 0, 0, 15, 0, 0 }, new[] { "Ad", "Music", "Sound", "Total Coins", "Total Gems", "Bonus", "Free Spin Used", "TotalStars" }
            .Select(key => PlayerPrefs.GetInt(key, -1)));
        Assert.True(PlayerPrefs.HasKey("ThisGame157"));
        Do("wait 0.28");
        Assert.Equal("Splash", Scene);
        Do("wait 0.05");
        Assert.Equal("SpinWindow", Scene);

        PlayerPrefs.SetInt("Total Coins", 120);
        Relaunch();
        Do("wait 4");
        Assert.Equal("Splash", Scene);
        Assert.Equal(1, Get<UnityEngine.UI.Image>("SplashScrollbar").fillAmount, 2);
        Do("wait 0.2");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(120, PlayerPrefs.GetInt("Total Coins"));
        Assert.Contains("text CoinText: 120", Log);
    }
}
