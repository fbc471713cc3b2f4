/*
 * Drives the level map scene through prefs, clicks, keys and waits, and checks what it saves,
 * shows, scrolls and plays. Each test opens "Levels" with chosen PlayerPrefs and then reads
 * buttons, the scroll view, the log and the prefs. The static helpers share one map: Map seeds a
 * visited map up to a given level, Level and its wrappers read one button, and View and At compare
 * scroll positions. The log is cleared before a step whenever a test needs exact order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class LevelMapTests : GameTest
{
    /// <summary>
    /// Text colours of an open and a locked level button, as the tests expect them.
    /// </summary>
    static readonly Color32 Lit = new Color32(161, 66, 4, 255), Grey = new Color32(53, 48, 44, 255);

    /// <summary>
    /// Looks up the button object named LevelButton plus its number, then its LevelButton
    /// component.
    /// </summary>
    static LevelButton Level(int n) => Get<LevelButton>("LevelButton" + n);
    static bool Clickable(int n) => Level(n).GetComponent<Button>().interactable;
    static Color32 Colour(int n) => Level(n).LevelText.color;
    /// <summary>
    /// Horizontal scroll position of the map, compared with At(n); for example At(5) = 4 / 44 ≈
    /// 0.0909.
    /// </summary>
    static float View => Get<ScrollRect>("ScrollView").horizontalNormalizedPosition;
    /// <summary>Where the map stands with button n at the view's left edge (buttons 200 apart, range 8800).</summary>
    static float At(int n) => (n - 1) / 44f;

    /// <summary>The map, a frame after it opens, with the prefs of one already visited with levels 1 to last open, plus the given ones.</summary>
    static void Map(int last, params (string, int)[] prefs)
    {
        // For each level 1 to last it saves Level, LevelLock and LevelInteractable as 1.
        // LevelSettings155 is the pref the first visit writes, so the map is treated as visited
        // before. The extra prefs are appended last.
        Open("Levels", Enumerable.Range(1, last).SelectMany(i => new[] { ("Level" + i, 1), ("LevelLock" + i, 1), ("LevelInteractable" + i, 1) })
            .Append(("LevelSettings155", 1)).Concat(prefs).ToArray());
        // A tenth of a second lets the map's start-up code run before any assertion.
        Do("wait 0.1");
    }

    [Fact]
    public void FirstVisitSavesLevelOneOpenAndFillsTheMap()
    {
        Open("Levels");
        Do("wait 0.1");
        // On a first visit the four prefs that mark level 1 open and the map visited are all
        // written as 1.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "Level1", "LevelLock1", "LevelInteractable1", "LevelSettings155" }.Select(k => PlayerPrefs.GetInt(k)));
        // Range(2, 74) covers levels 2 to 75 and star keys 1 to 74. The default of -1 makes an
        // absent key fail, so every key must have been written as 0.
        Assert.All(Enumerable.Range(2, 74), i => Assert.Equal(new[] { 0, 0, 0, 0 },
            new[] { "Level" + i, "LevelLock" + i, "LevelInteractable" + i, "LevelStars" + (i - 1) }.Select(k => PlayerPrefs.GetInt(k, -1))));
        Assert.Equal(("1", Lit, true), (Level(1).LevelText.text, Colour(1), Clickable(1)));
        // Buttons 2 to 45 all show their number, grey and locked.
        Assert.All(Enumerable.Range(2, 44), n => Assert.Equal((n.ToString(), Grey, false), (Level(n).LevelText.text, Colour(n), Clickable(n))));
        Assert.True(Shown("BackParticle"));
        // The particle sits on the last open button, here button 1.
        Assert.Equal(Find("LevelButton1").transform.position, Find("BackParticle").transform.position);
        Assert.Equal("0", Get<Text>("TotalStar").text);
    }

    [Fact]
    public void SavedProgressShowsOpenLevelsStarsAndScrollsToTheLast()
    {
        // Stars of 3, 1, 0, 2 and 0 on levels 1 to 5 sum to the total of 6 checked below.
        Map(5, ("LevelStars1", 3), ("LevelStars2", 1), ("LevelStars4", 2));
        Assert.Equal(new[] { true, true, true, true, true, false }, Enumerable.Range(1, 6).Select(Clickable));
        Assert.Equal(Find("LevelButton5").transform.position, Find("BackParticle").transform.position);
        Assert.Equal(new[] { 3, 1, 0, 2, 0 }, Enumerable.Range(1, 5).Select(n => new[] { Level(n).Star1, Level(n).Star2, Level(n).Star3 }.Count(s => s.activeSelf)));
        Assert.Equal("6", Get<Text>("TotalStar").text);
        Assert.Equal(At(5), View, 4);
        // Level 5's place is not past 0.1, so Next never shows.
        Do("click Previous", "wait 0.2");
        // A small negative position is allowed because the scroll can undershoot the left end.
        Assert.InRange(View, -0.01f, 0);
        Assert.False(Shown("Next"));
    }

    /// <summary>
    /// Levels 1 to 14 hold 2 stars each, so the totals are 30, 29 and 30. Level 16 opens only in
    /// the first case, where BossLevel15 is also 1. The other two cases check that one star too
    /// few, or no boss win, each keeps it shut.
    /// </summary>
    [Theory]
    [InlineData(2, 1, true)]
    [InlineData(1, 1, false)]
    [InlineData(2, 0, false)]
    public void ABossWinWithEnoughStarsOpensTheNextWorld(int starsOf15, int boss, bool opens)
    {
        Map(15, Enumerable.Range(1, 14).Select(i => ("LevelStars" + i, 2)).Append(("LevelStars15", starsOf15)).Append(("BossLevel15", boss)).ToArray());
        int open = opens ? 1 : 0;
        Assert.Equal(new[] { open, open, open }, new[] { "Level16", "LevelLock16", "LevelInteractable16" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal((opens ? Lit : Grey, opens), (Colour(16), Clickable(16)));
        // The map also scrolls to level 16 or level 15, whichever is the last open one.
        Assert.Equal(opens ? 16 : 15, LevelManager.instance.LastUnlockedLevel);
        Assert.Equal(At(opens ? 16 : 15), View, 4);
    }

    [Fact]
    public void PreviousAndNextScrollTheMapAndTheStarHolderAndFrontPanelShow()
    {
        // With 16 levels open the view starts at At(16) = 15 / 44 ≈ 0.341, far enough right that
        // only Previous shows.
        Map(16);
        Assert.True(Shown("Previous"));
        Assert.False(Shown("Next"));
        Log.Clear();
        Do("click Previous", "wait 0.1");
        // The click sound plays first, then the scroll sound.
        Assert.Equal(new[] { "click Previous", "audio ClickSource", "audio LevelScrollAudio" }, Log.Take(3));
        // A tenth of a second into the scroll the view has moved 0.07 left of its start.
        Assert.Equal(At(16) - 0.07f, View, 3);
        Do("wait 0.5");
        // Half a second later it has reached the left end, so Previous hides and Next shows.
        Assert.InRange(View, -0.01f, 0);
        Assert.False(Shown("Previous"));
        Assert.True(Shown("Next"));
        Do("click Next", "wait 0.7");
        // Next carries the view back to just past where it began, within 0.011.
        Assert.InRange(View, At(16), At(16) + 0.011f);
        Assert.True(Shown("Previous"));
        Assert.False(Shown("Next"));

        Do("click StarHolder", "click StarHolder");
        // Two clicks on the star holder play its in and out animations in turn.
        Assert.Equal(new[] { "anim StarHolder StarHolderIn", "anim StarHolder StarHolderOut" }, Log.Where(l => l.StartsWith("anim StarHolder")));

        // Escape goes to the main menu and Play brings the map back. The front panel shows at
        // first and has gone after 1.5 seconds.
        Do("key Escape", "click Play");
        Assert.True(Shown("FrontPanel"));
        Do("wait 1.5");
        Assert.False(Shown("FrontPanel"));
        // Calling LoadNextLevel while the map is open leaves the scene on Levels, with the front
        // panel still hidden.
        Do("click LevelButton1", "touch LoadLevel", "call GamePlayController LoadNextLevel", "wait 0.6");
        Assert.Equal("Levels", Scene);
        Assert.False(Shown("FrontPanel"));
    }

    [Fact]
    public void AnOpenButtonLoadsItsLevelThroughTheLoadingScreen()
    {
        Map(5);
        // Program.Run returns the console's reply as text, so the refusal for locked button 6 can
        // be checked.
        Assert.Equal("can't click LevelButton6\n", Program.Run("click LevelButton6"));
        Assert.Equal("Levels", Scene);
        Log.Clear();
        Do("click LevelButton3");
        // The click plays its sound and logs that no ad is shown before it loads the loading
        // scene.
        Assert.Equal(new[] { "click LevelButton3", "audio ClickSource", "log No ad network: no ad is shown.", "scene LoadingScene" }, Log);
        // The level manager records level 3 as loaded and playing, with scene name Level3.
        Assert.Equal((3, 3, "Level3"), (LevelManager.instance.LoadedLevelNumber, LevelManager.instance.PlayingLevelNumber, LevelManager.instance.SceneName));
        Do("wait 0.3");
        Assert.True(Shown("Loading1"));
        Assert.False(Shown("Loading2"));
        Do("wait 3");
        // Over three seconds the seven loading images show in order, and the three dots show, hide
        // and start over.
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "show Loading" + i)
            .Concat(new[] { "show Dot1", "show Dot2", "show Dot3", "hide Dot1", "hide Dot2", "hide Dot3", "show Dot1" }),
            Log.Where(l => l.StartsWith("show Loading") || l.Contains(" Dot")).Take(14));
        // Touching the loader's LoadLevel trigger moves on to the chosen level, which counts as a
        // fresh load and not a restart.
        Do("touch Loader LoadLevel");
        Assert.Equal("Level3", Scene);
        Assert.False(TheGameController.instance.IsRestarted);
    }

    [Fact]
    public void EscapeGoesToTheMenuAndTheSettingsMuteTheMap()
    {
        // Sound set to 0 mutes the click and scroll sources but leaves the theme music playing.
        Open("Levels", ("Sound", 0));
        Do("wait 0.1");
        Assert.True(Get<AudioSource>("ClickSource").mute && Get<AudioSource>("LevelScrollAudio").mute);
        Assert.False(Get<AudioSource>("ThemeMusic").mute);
        Do("key Escape");
        Assert.Contains("audio ClickSource (muted)", Log);
        Assert.Equal("MainMenu", Scene);

        // The prefs are changed before the second visit, and the check shows the map reads them
        // again.
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Music", 0);
        Do("click Play", "wait 0.1");
        Assert.True(Get<AudioSource>("ThemeMusic").mute);
        Assert.False(Get<AudioSource>("ClickSource").mute);
        // The map's second visit keeps one LevelManager, so Escape clicks and leaves once.
        Assert.Single(Host.AllObjects(), o => o.GetComponent<LevelManager>() != null);
        Log.Clear();
        Do("key Escape");
        // The first two log lines are the click sound and the scene change.
        Assert.Equal(new[] { "audio ClickSource", "scene MainMenu" }, Log.Take(2));
    }
}
