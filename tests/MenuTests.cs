/*
 * Drives the main menu scene with scripted input and time steps, then checks what it shows, logs,
 * plays and stores. Each test opens MainMenu, sometimes with preset PlayerPrefs values, and waits
 * 0.1 s before the first input. It then alternates actions given to Do with assertions on shown
 * objects, animator states, the Log list, PlayerPrefs and the active scene. Log is cleared at
 * points so that checks on exact entry order only see entries from the steps that follow.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class MenuTests : GameTest
{

    /// <summary>
    /// Reads the state the named object's Animator last played, so a test can check which clip an
    /// input started.
    /// </summary>
    static string State(string name) => Get<Animator>(name).LastState;

    [Fact]
    public void EscapeExitNoAndYesRunTheQuitDialog()
    {
        Open("MainMenu");
        Do("wait 0.1", "key Escape");
        Assert.True(Shown("QuitPanel") && Shown("BackPanel"));
        Assert.Equal(("QuitPanelAnimation", "BackPanelAnimation"), (State("QuitPanel"), State("BackPanel")));
        // The second Escape starts the reverse clips. The panels stay shown at 0.95 s and are gone
        // 0.05 s later, so hiding waits about one second.
        Do("key Escape", "wait 0.95");
        Assert.Equal(("QuitPanelAnimationReverse", "BackPanelAnimationReturn"), (State("QuitPanel"), State("BackPanel")));
        Assert.True(Shown("QuitPanel") && Shown("BackPanel"));
        Do("wait 0.05");
        Assert.False(Shown("QuitPanel") || Shown("BackPanel"));

        Log.Clear();
        Do("click Exit");
        // Order matters: the click sound comes before either panel is shown, and each panel is
        // shown before its clip starts.
        Assert.Equal(new[] { "click Exit", "audio ClickSource", "show QuitPanel", "anim QuitPanel QuitPanelAnimation", "show BackPanel", "anim BackPanel BackPanelAnimation" }, Log);
        Do("click No", "wait 1");
        // Skip(6) passes over the six entries from the Exit click, so this finds the sound of the
        // No click.
        Assert.Contains("audio ClickSource", Log.Skip(6));
        Assert.Equal(("QuitPanelAnimationReverse", "BackPanelAnimationReturn"), (State("QuitPanel"), State("BackPanel")));
        Assert.False(Shown("QuitPanel") || Shown("BackPanel"));

        // While the more games panel is open, Escape does not open the quit dialog.
        Do("click MoreGames", "key Escape");
        Assert.False(Shown("QuitPanel"));
        Do("click CloseMoreGames", "click Exit", "click Yes");
        Assert.Equal(new[] { "click Yes", "audio ClickSource", "quit" }, Log.TakeLast(3));
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PlayGoesOnWithoutAnAdToTheLevelMapAndItsFrontPanel()
    {
        Open("MainMenu");
        Do("wait 0.1", "click Play");
        Assert.Contains("audio ClickSource", Log);
        // Play marks the level map as entered from the menu and loads Levels, build index 2, with
        // no ad step between. Its front panel is visible at 1.45 s and gone by 1.55 s.
        Assert.True(TheGameController.instance.IsFromMenu);
        Assert.Equal(("Levels", 2), (Scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex));
        Do("wait 1.45");
        Assert.True(Shown("FrontPanel"));
        Do("wait 0.1");
        Assert.False(Shown("FrontPanel"));
    }

    [Fact]
    public void SpinPlaysThePanelSoundAndOpensTheWheel()
    {
        Open("MainMenu");
        Do("wait 0.1", "click Spin");
        Assert.Contains("audio PanelOpenSource", Log);
        Assert.Equal(("SpinWindow", 3), (Scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex));
    }

    [Fact]
    public void MoreGamesPanelOpensClosesAndLinksToTheStore()
    {
        Open("MainMenu");
        Do("wait 0.1", "click MoreGames");
        Assert.True(Shown("MoreGamePanel"));
        Do("click StoreLink");
        Assert.Contains(Log, line => line.StartsWith("open https://"));
        Do("click CloseMoreGames");
        Assert.False(Shown("MoreGamePanel"));
    }

    [Fact]
    public void SettingsButtonsFlipMusicAndSoundAndMuteTheMenu()
    {
        // With Music preset to 0, the toggle shows MusicOff and ThemeMusic starts muted. Clicking
        // the shown button flips the stored value and swaps which button of the pair is visible.
        Open("MainMenu", ("Music", 0));
        Do("wait 0.1");
        Assert.True(Shown("MusicOff") && !Shown("MusicOn") && Shown("SoundOn") && !Shown("SoundOff"));
        Assert.True(Get<AudioSource>("ThemeMusic").mute);
        Do("click MusicOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.True(Shown("MusicOn") && !Shown("MusicOff"));
        Assert.False(Get<AudioSource>("ThemeMusic").mute);
        Do("click MusicOn", "click SoundOn");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Sound")));
        Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
        Assert.True(new[] { "ThemeMusic", "ClickSource", "PanelOpenSource" }.All(s => Get<AudioSource>(s).mute));
        Do("click SoundOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(Get<AudioSource>("ClickSource").mute || Get<AudioSource>("PanelOpenSource").mute);

        // Sound 0 and the Music 0 stored earlier carry into SpinWindow, Levels and Level1, whose
        // sources start muted when each scene loads.
        Do("click SoundOn", "click Spin", "wait 0.1");
        Assert.True(new[] { "ClickSource", "HandleAudioSource", "SpinItemAudioSource" }.All(s => Get<AudioSource>(s).mute));
        Do("click CloseSpin", "wait 1", "click Play", "wait 0.1");
        Assert.True(new[] { "ThemeMusic", "ClickSource", "LevelScrollAudio" }.All(s => Get<AudioSource>(s).mute));
        Host.LoadScene("Level1");
        Do("wait 0.1");
        Assert.True(new[] { "ThemeMusic", "ClickSource", "CountDownSource", "CoinSource", "StarAudioSource", "CheckPointUnlockedSource" }.All(s => Get<AudioSource>(s).mute));
    }

    [Fact]
    public void ShopShowsTheTotalsOpensClosesAndAsksTheRewardedAd()
    {
        Open("MainMenu", ("CheckPoint_Key", 3), ("Total Coins", 120));
        Do("wait 0.1");
        Assert.Equal(("3", "120"), (Get<Text>("KeyText").text, Get<Text>("CoinText").text));
        Do("click Shop");
        Assert.True(Shown("ShopPanel"));
        Assert.Equal("CoinPurchasePanelAnimation", State("ShopPanel"));
        // Ad values 3, 2 and 1 all end in the no-ad message. ErrorText is emptied first so each
        // pass checks its own message.
        foreach (var ad in new[] { 3, 2, 1 })
        {
            PlayerPrefs.SetInt("Ad", ad);
            Get<Text>("ErrorText").text = "";
            Do("click WatchAd");
            Assert.Equal("No ad available", Get<Text>("ErrorText").text);
        }
        // With CHECKRETURNLIFEDIALOGMANAGE set to 1, the same button shows the cooldown text
        // instead and plays ScaleInOut.
        PlayerPrefs.SetInt("CHECKRETURNLIFEDIALOGMANAGE", 1);
        Do("click WatchAd");
        Assert.Equal("Try After 10 Minutes", Get<Text>("RemainingAdText").text);
        Assert.Equal("ScaleInOut", State("RemainingAdText"));
        Do("click CloseShop");
        Assert.False(Shown("ShopPanel"));
    }

    [Fact]
    public void ShopCooldownRunsForTenMinutesFromTheSavedDate()
    {
        Open("MainMenu", ("CHECKRETURNLIFEDIALOGMANAGE", 1), ("FirstTimes", 1));
        PlayerPrefs.SetString("Date", DateTime.Now.AddMinutes(-3).ToString("o"));
        Do("wait 0.1", "click Shop");
        Assert.True(Shown("CountDownTimer"));
        Assert.False(Get<Button>("WatchAd").interactable);
        // A date three minutes back leaves 600 - 180 = 420 s of the ten minute wait. The 415 to
        // 421 range allows for the time the test itself takes.
        Assert.InRange(PlayerPrefs.GetFloat("TIME"), 415, 421);

        PlayerPrefs.SetString("Date", DateTime.Now.AddMinutes(-11).ToString("o"));
        // Going to Spin and back reloads MainMenu, so the shop reads the date again. At eleven
        // minutes the wait is over, and the flag, Date, FirstTimes and TIME are all reset.
        Do("click Spin", "click CloseSpin", "wait 1", "click Shop");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("CHECKRETURNLIFEDIALOGMANAGE"));
        Assert.False(PlayerPrefs.HasKey("Date") || PlayerPrefs.HasKey("FirstTimes"));
        Assert.Equal(600, PlayerPrefs.GetFloat("TIME"));
        Assert.False(Shown("CountDownTimer"));
        Assert.True(Get<Button>("WatchAd").interactable);
    }

    [Fact]
    public void DemoButtonsFadeItsPanelInAndOut()
    {
        Open("MainMenu");
        Do("wait 0.1", "click DemoIn");
        Assert.Equal("FadeIn", State("DemoPanel"));
        Do("click DemoOut");
        Assert.Equal("FadeOut", State("DemoPanel"));
    }
}
