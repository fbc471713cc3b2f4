/*
 * Drives the wheel scene and checks spin costs, the wheel's motor and colliders, payouts and the
 * way back to the menu. Static helpers read the spin button sprite, the hinge motor speed and
 * collider states. FramesUntil steps time in 0.02 s frames until a condition holds. The longest
 * test follows a spin from the press, through the motor running down, to a touched segment and its
 * payout.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class SpinTests : GameTest
{
    /// <summary>
    /// The sprite name stands for the button's state, such as FreeSpin, Spinning or AvailableGems.
    /// </summary>
    static string Sprite => Get<Image>("SpinButton").sprite.name;

    static float Speed => Get<HingeJoint2D>("Wheel").motor.motorSpeed;

    static bool On(string name) => Get<Collider2D>(name).enabled;

    /// <summary>Runs frames until the condition holds; returns how many.</summary>
    static int FramesUntil(Func<bool> condition)
    {
        int frames = 0;
        for (; !condition(); frames++)
        {
            // After 2000 frames, which is 40 s of 0.02 s steps, the test fails rather than looping
            // on a condition that never holds.
            Assert.True(frames < 2000);
            Do("wait 0.02");
        }
        return frames;
    }

    [Fact]
    public void OpeningShowsTheFrontPanelForItsClipThenTheGemsAndTheFreeSpin()
    {
        Open("SpinWindow", ("Total Gems", 7));
        Do("wait 0.95");
        Assert.True(Find("FrontPanel").activeSelf);
        Do("wait 0.1");
        Assert.False(Find("FrontPanel").activeSelf);
        Assert.Equal("7", Get<Text>("TotalGems").text);
        Assert.Equal("FreeSpin", Sprite);
    }

    [Fact]
    public void FreeSpinRollsTheTextsSpinsStopsAndPaysTheTouchedSegment()
    {
        Open("SpinWindow", ("Total Coins", 50));
        Do("wait 1.1", "click SpinButton");
        Assert.Contains("audio ClickSource", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("Free Spin Used"));
        // A free spin costs no gems and rerolls the eight segment values into the range 0 to 500,
        // and the pointer collider stays off while the wheel turns.
        var values = Host.AllObjects().Where(o => o.name == "CoinValue").Select(o => int.Parse(o.GetComponent<Text>().text)).ToArray();
        Assert.Equal(8, values.Length);
        Assert.All(values, v => Assert.InRange(v, 0, 500));
        Assert.Equal("0", Get<Text>("TotalGems").text);
        Assert.False(Get<Button>("SpinButton").interactable);
        Assert.Equal("Spinning", Sprite);
        Assert.False(On("Pointer"));

        float first = Speed;
        Do("wait 0.02");
        // One 0.02 s frame loses 5 to 7 of speed. Adding that loss back to the first reading gives
        // the starting speed, between 1000 and 2000.
        float loss = first - Speed;
        Assert.InRange(loss, 5, 7);
        Assert.InRange(first + loss, 1000, 2000);
        // After first reaching zero or below, the speed takes 58 to 120 more frames to read
        // exactly zero. The button then needs 59 to 61 frames, about 1.2 s, to become usable
        // again.
        FramesUntil(() => Speed <= 0);
        Do("wait 0.02");
        Assert.InRange(FramesUntil(() => Speed == 0), 58, 120);
        Assert.False(Get<Button>("SpinButton").interactable);
        Assert.InRange(FramesUntil(() => Get<Button>("SpinButton").interactable), 59, 61);
        Do("wait 0.02");
        Assert.True(On("Pointer"));

        // The value is read before the touch, so the expected total is the preset 50 plus it.
        var won = Find("Segment3").transform.Find("CoinValue").GetComponent<Text>().text;
        Log.Clear();
        Do("touch Pointer Segment3", "wait 0.05");
        Assert.Equal(50 + int.Parse(won), PlayerPrefs.GetInt("Total Coins"));
        Assert.True(Find("CoinPanel").activeSelf);
        Assert.Equal(won, Get<Text>("WonCoins").text);
        Assert.Contains("audio SpinItemAudioSource", Log);
        // The button is back, but with fewer than 10 gems a second spin opens the no-gems panel.
        Do("click SpinButton");
        Assert.True(Find("NoGemsPanel").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Total Gems"));
        Do("click CollectCoins");
        Assert.Contains("scene SpinWindow", Log);
        Assert.False(Find("CoinPanel").activeSelf);
    }

    [Fact]
    public void PaidSpinTakesTenGemsOrOpensTheNoGemsPanel()
    {
        Open("SpinWindow", ("Free Spin Used", 1), ("Total Gems", 5));
        Do("wait 0.1");
        Assert.Equal("NotAvailableGems", Sprite);
        Do("click SpinButton");
        Assert.True(Find("NoGemsPanel").activeSelf);
        Assert.Equal("CoinPurchasePanelAnimation", Get<Animator>("NoGemsPanel").LastState);
        Log.Clear();
        Do("click CloseNoGems");
        Assert.Contains("scene SpinWindow", Log);

        // The wait lets the button pick up the new gem count. A paid spin then takes 10 gems,
        // leaving 15.
        PlayerPrefs.SetInt("Total Gems", 25);
        Do("wait 0.1");
        Assert.Equal("AvailableGems", Sprite);
        Do("click SpinButton");
        Assert.Equal("15", Get<Text>("TotalGems").text);
        Assert.Equal(15, PlayerPrefs.GetInt("Total Gems"));
        Assert.False(Find("NoGemsPanel").activeSelf);
    }

    [Fact]
    public void HandleColliderIsOnWhileSpinningAndStopperAndAreaTakeTurns()
    {
        Open("SpinWindow");
        Do("wait 0.1");
        // Before a spin, the handle cannot be touched, the stopper point is on and the area
        // collider is off. After the wheel stops, stopper and area swap.
        Assert.Equal("can't touch Handle\n", Program.Run("touch Handle HandlePoint"));
        Assert.True(On("StopperPoint") && !On("AreaCollider"));
        Do("click SpinButton", "wait 0.02");
        Assert.True(On("Handle"));
        Log.Clear();
        Do("touch Handle HandlePoint");
        Assert.Equal(new[] { "audio HandleAudioSource" }, Log);
        Assert.True(On("StopperPoint") && !On("AreaCollider"));
        FramesUntil(() => Get<Button>("SpinButton").interactable);
        Do("wait 0.02");
        Assert.False(On("Handle"));
        Assert.True(!On("StopperPoint") && On("AreaCollider"));
    }

    [Fact]
    public void CloseGoesBackToTheMenuAndSoundZeroMutesTheWheel()
    {
        Open("SpinWindow", ("Sound", 0));
        Do("wait 0.1");
        Assert.True(new[] { "ClickSource", "HandleAudioSource", "SpinItemAudioSource" }.All(s => Get<AudioSource>(s).mute));
        Do("click CloseSpin");
        // With Sound 0, the click still runs but is logged as muted. The scene changes between
        // 0.95 s and 1.0 s after closing.
        Assert.Contains("audio ClickSource (muted)", Log);
        Assert.Equal("FrontPanel_Animation_Out", Get<Animator>("FrontPanel").LastState);
        Do("wait 0.95");
        Assert.Equal("SpinWindow", Scene);
        Do("wait 0.05");
        Assert.Equal("MainMenu", Scene);
    }
}
