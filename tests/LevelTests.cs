/*
 * Plays level 3, and levels 15 and 33 for special cases, through start, flapping, pausing, dying
 * and saving, retries, coins and stars, checkpoints and level completion. Each test starts a level
 * with Play and its starting prefs, then drives it with clicks, keys, touches and waits. The
 * checks cover the player singleton, the gameplay controller, the level manager, PlayerPrefs and
 * the shared log. The coin amounts in the prefs are chosen so that each save can or cannot be paid
 * for. Leaves holds the common check for buttons that change scene after a panel's closing
 * animation.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static PlayerOfGame Hero => PlayerOfGame.instance;
    static GamePlayController Game => GamePlayController.instance;
    static float X(string name) => Find(name).transform.position.x;

    [Fact]
    public void StartAndPlayAndTheCageIntro()
    {
        Play(3);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("InstructionButton") && Shown("BackPanel"));
        // Before play starts, the save point is the player's starting position.
        Assert.Equal(Find("Player").transform.position, Hero.SaveMePoint);
        Do("click InstructionButton");
        Assert.Contains("audio ClickSource", Log);
        Assert.False(Shown("InstructionButton") || Shown("BackPanel"));
        Assert.True(Shown("FlapButton"));
        float x = X("Player");
        Do("wait 0.5");
        // Once started, the player runs 5.1 units a second, and the camera keeps 5 units ahead of
        // it.
        Assert.Equal(x + 0.5f * 5.1f, X("Player"), 1);
        Assert.Equal(X("Player") + 5, X("Main Camera"), 3);
        // The mission slider follows the camera's x, checked to whole units.
        Assert.Equal(X("Main Camera"), Get<Slider>("MissionSlider").value, 0);

        // Level 33 opens with the cage coming down.
        Play(33);
        Assert.Equal("CageDownAnimation", Get<Animator>("Cage").LastState);
        Do("wait 0.95");
        // At 0.95 seconds the cage and its header are on layer 11, but the cage is not marked down
        // yet.
        Assert.Equal(11, Find("Cage").layer);
        Assert.Equal(11, Find("HeaderCollider").layer);
        Assert.False(Game.DownTheCage);
        Do("wait 0.5");
        // By 1.45 seconds the cage is down, the camera has stopped and the cage body is dynamic.
        Assert.True(Game.DownTheCage && Hero.CameraStop);
        Assert.False(Get<Rigidbody2D>("Cage").isKinematic);
        Assert.False(Shown("InstructionButton"));
        Do("wait 1");
        // A second later the start button and panel return, and the save point has moved to
        // StartSaveMePoint.
        Assert.True(Shown("InstructionButton") && Shown("BackPanel"));
        Assert.Equal(Find("StartSaveMePoint").transform.position, Hero.SaveMePoint);
    }

    [Fact]
    public void FlapLiftsThePlayerOnlyWhenItMay()
    {
        Play(3, ("Total Coins", 350));
        // The right arrow flaps before the start button is clicked, which starts the level and
        // lifts the player at 6.
        Do("key RightArrow", "wait 0.05");
        Assert.False(Shown("InstructionButton"));
        Assert.Equal(new Vector2(0, 6), Get<Rigidbody2D>("Player").velocity);
        Assert.Contains("audio Player Flap", Log);
        Assert.Contains("trigger Player Flap", Log);
        // The first save costs 100 of the 350 coins.
        Do("call Player Die", "click Save");
        Assert.True(Get<PolygonCollider2D>("Player").enabled);
        // A flap switches the player from its polygon collider to its circle collider.
        Do("click FlapButton", "wait 0.05");
        Assert.False(Get<PolygonCollider2D>("Player").enabled);
        Assert.True(Get<CircleCollider2D>("Player").enabled);

        Log.Clear();
        // A flap while dead changes nothing. The second save, at the doubled price of 200, still
        // fits the 250 coins left, so the player lives.
        Do("wait 1", "call Player Die", "click FlapButton", "click Save");
        Assert.True(Hero.isAlive);
        // Each flag in turn blocks a flap. It is cleared after each try so that the flags are
        // tested one at a time.
        foreach (var flag in new System.Action<bool>[] { b => Hero.OnCheckPoint = b, b => Hero.isBoosting = b, b => Hero.OnMovingPlatform = b })
        {
            flag(true);
            Do("click FlapButton");
            flag(false);
            Assert.False(Hero.didFlap);
        }
        Assert.DoesNotContain("audio Player Flap", Log);
    }

    [Fact]
    public void PauseFreezesTimeAndResumesAfterACountdown()
    {
        Play(3);
        Do("click InstructionButton", "key Escape");
        Assert.Contains("audio ClickSource", Log);
        Assert.Contains("anim PausePanel PausePanelAnimation", Log);
        Assert.Equal("3", Get<Text>("WorldNumber").text);
        Assert.True(Shown("SoundOn") && Shown("MusicOn"));
        // Pausing stops time and hides the pause button.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("PauseButton"));
        // The world image is cleared so the check below shows it filled again while time is
        // stopped.
        Get<Image>("WorldImage").sprite = null;
        float x = X("Player");
        Do("wait 3.1");
        Assert.NotNull(Get<Image>("WorldImage").sprite);
        // The player has not moved after 3.1 seconds of pause.
        Assert.Equal(x, X("Player"));
        Do("click SoundOn", "click MusicOn");
        // The two toggles write 0 to both prefs and show their off buttons.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        Assert.True(Shown("SoundOff") && Shown("MusicOff"));

        Do("click Resume");
        // Resume counts down from 3, showing each number about 0.7 seconds. Time stays stopped
        // until about 2.15 seconds, when the pause button returns.
        Assert.True(Shown("WaitToResume3"));
        Do("wait 0.75");
        Assert.True(Shown("WaitToResume2") && !Shown("WaitToResume3"));
        Do("wait 0.7");
        Assert.True(Shown("WaitToResume1") && Time.timeScale == 0);
        Do("wait 0.7");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("PauseButton"));

        Do("click PauseButton", "click Exit");
        Assert.True(Shown("QuitPanel") && !Shown("PausePanel"));
        // No closes the quit panel and leaves the game running.
        Do("click No", "wait 2.2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("QuitPanel"));
        Do("click PauseButton");
        Assert.True(Shown("PausePanel"));
        Do("click Resume");

        Play(3);
        // Yes leaves for the main menu.
        Do("click InstructionButton", "key Escape", "click Exit", "click Yes");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void DieOffersASaveThatCostsCoinsOrEndsInGameOver()
    {
        Play(3, ("Total Coins", 250));
        Do("click InstructionButton", "touch Coin1", "wait 1", "call Player Die");
        Assert.Contains("audio Player Die", Log);
        Assert.Contains("trigger Player Died", Log);
        Assert.True(Shown("SaveMePanel"));
        Assert.Contains("anim SaveMePanel SaveMePanelAnimation", Log);
        // The first save costs 100 coins.
        Assert.Equal("100", Get<Text>("SaveMePrice").text);
        Assert.Contains("audio CountDownSource", Log);
        Do("wait 1", "click Save");
        // Paying leaves 250 - 100 = 150 coins and doubles the next price to 200.
        Assert.Equal(150, PlayerPrefs.GetInt("Total Coins"));
        Assert.Equal(200, LevelManager.instance.CoinForSave);
        Assert.Contains("trigger Player Live", Log);
        // The revived player stands upright at the save point, and the obstacle reset flag is
        // raised for a moment.
        Assert.Equal(Hero.SaveMePoint, Find("Player").transform.position);
        Assert.Equal(Quaternion.identity, Find("Player").transform.rotation);
        Assert.True(Game.ShouldResetObstaclePosition);
        // Play coins are set back to 0, so the coin picked before the death is lost.
        Assert.Equal("0", Get<Text>("PlayCoins").text);
        Assert.True(Get<PolygonCollider2D>("Player").enabled);
        Do("wait 0.1");
        Assert.False(Game.ShouldResetObstaclePosition);

        Log.Clear();
        // Without a save the panel lasts past 4.9 seconds. By 5.1 seconds the timer fill is 0 and
        // game over shows.
        Do("click FlapButton", "touch Coin2", "call Player Die", "wait 4.9");
        Assert.True(Shown("SaveMePanel"));
        Do("wait 0.2");
        Assert.Equal(0, Get<Image>("RPB").fillAmount);
        Assert.False(Shown("SaveMePanel"));
        Assert.Contains("anim GameOverPanel GameOverPanelAnimation", Log);
        Assert.Contains("audio Player GameOver", Log);
        Do("wait 1.2");
        // Game over reports the 5 coins from Coin2.
        Assert.Equal("5", Get<Text>("GameOverCoins").text);

        Play(3, ("Total Coins", 50));
        // With 50 coins the save can't be paid, so the coin purchase panel opens. Closing it leads
        // to game over with the coins unchanged.
        Do("click InstructionButton", "call Player Die", "click Save");
        Assert.False(Shown("SaveMePanel"));
        Assert.Equal("anim CoinPurchasePanel CoinPurchasePanelAnimation", Log.Last());
        Do("click ClosePurchase");
        Assert.Contains("anim GameOverPanel GameOverPanelAnimation", Log);
        Assert.Equal(50, PlayerPrefs.GetInt("Total Coins"));
    }

    /// <summary>Clicks a button that leaves after its panel's return: nothing at 0.1 s before, the scene at the delay.</summary>
    static void Leaves(string button, string animation, float delay, string scene)
    {
        Log.Clear();
        Do("click " + button);
        Assert.Contains(animation, Log);
        // The scene must not have loaded 0.1 seconds before the delay, and must have loaded at it.
        Do("wait " + (delay - 0.1f));
        Assert.DoesNotContain("scene " + scene, Log);
        Do("wait 0.1");
        Assert.Contains("scene " + scene, Log);
        Assert.Equal(scene, Scene);
        if (scene == "MainMenu") return;
        // A reloaded level starts with 0 play coins and the save price back at 100.
        Assert.Equal((0, 100), (LevelManager.instance.PlayCoins, LevelManager.instance.CoinForSave));
        // It then starts the reloaded level, so the caller can go on playing.
        Do("wait 0.1", "click InstructionButton");
    }

    [Fact]
    public void RetryReloadsTheLevelAndHomeLoadsTheMenu()
    {
        Play(3, ("Total Coins", 250));
        // This reaches game over after one paid save and a second death. The retry buttons take
        // 0.4 seconds and the home buttons 0.5 seconds.
        Do("click InstructionButton", "touch Coin1", "call Player Die", "click Save", "touch Coin2", "call Player Die", "wait 5.1");
        Leaves("Retry", "anim GameOverPanel GameOverPanelAnimationReturn", 0.4f, "Level3");
        // Retry also clears the play coins shown.
        Assert.Equal("0", Get<Text>("PlayCoins").text);
        Do("key Escape");
        Leaves("PauseRetry", "anim PausePanel PausePanelAnimationReturn", 0.4f, "Level3");
        Do("call GamePlayController LevelComplete", "wait 2");
        Leaves("Restart", "anim LevelCompletePanel LevelCompletePanelAnimationReturn", 0.4f, "Level3");
        Do("call GamePlayController LevelComplete", "wait 2");
        Leaves("LevelCompleteHome", "anim LevelCompletePanel LevelCompletePanelAnimationReturn", 0.5f, "MainMenu");

        Play(3);
        Do("click InstructionButton", "call Player Die", "wait 5.1");
        Leaves("GameOverHome", "anim GameOverPanel GameOverPanelAnimationReturn", 0.5f, "MainMenu");
        Play(3);
        Do("click InstructionButton", "key Escape");
        Leaves("PauseHome", "anim PausePanel PausePanelAnimationReturn", 0.5f, "MainMenu");
    }

    [Fact]
    public void CoinsCountOnceAndStarsComeBackOnARevive()
    {
        Play(3, ("Total Coins", 250));
        Do("click InstructionButton", "touch Coin1", "touch Coin1");
        // Touching the same coin twice plays its sound once and counts 5 coins.
        Assert.Single(Log, "audio CoinSource");
        Assert.Equal("5", Get<Text>("PlayCoins").text);
        Assert.True(Shown("Coin_PickUp"));
        Do("wait 1");
        // After a second the coin is parked at EnemyTempPosition with its pickup effect off.
        Assert.Equal(Find("EnemyTempPosition").transform.position, Find("Coin1").transform.position);
        Assert.False(Find("Coin1").transform.Find("Coin_PickUp").gameObject.activeSelf);

        var star = Find("StarOne");
        Do("touch StarOne");
        Assert.True(LevelManager.instance.StarOnePicked);
        Assert.Contains("audio Player StarPickUp", Log);
        // A picked star is hidden and its collider turned off, and its pickup particle plays for
        // under a second.
        Assert.Equal(0, star.GetComponent<SpriteRenderer>().color.a);
        Assert.False(star.GetComponent<Collider2D>().enabled);
        Assert.True(star.transform.Find("StarParticle_Picked").gameObject.activeSelf);
        Do("wait 1");
        Assert.False(star.transform.Find("StarParticle_Picked").gameObject.activeSelf);

        Do("call Player Die", "click Save", "wait 0.1");
        // A revive clears the star pickup and shows the star again, so it can be picked once more.
        Assert.False(LevelManager.instance.StarOnePicked);
        Assert.Equal(1, star.GetComponent<SpriteRenderer>().color.a);
        Assert.True(star.transform.Find("StarParticle").gameObject.activeSelf);
        Do("touch StarOne");
        Assert.True(LevelManager.instance.StarOnePicked);
    }

    [Fact]
    public void ACheckpointStopsThePlayerAndUnlockingItSpendsKeysAndMovesTheSavePoint()
    {
        Play(3, ("CheckPoint_Key", 5), ("Total Coins", 150));
        Do("click InstructionButton", "wait 0.5", "touch CheckPointKey", "touch EnemyDieHolder", "touch CheckPoint");
        // Each pickup shows its hint, and landing on the checkpoint plays its sound and opens the
        // unlock panel.
        Assert.True(Shown("CheckPointKeyHint") && Shown("EnemyHint") && Shown("CheckPointHint") && Shown("BackPanel"));
        Assert.Contains("audio Player CheckPointLand", Log);
        Assert.Contains("anim CheckPointPanel CheckPointUnlockPanelAnimation", Log);
        // Landing turns off the checkpoint's collider.
        Assert.False(Get<Collider2D>("CheckPoint").enabled);
        float camera = X("Main Camera");
        Do("click FlapButton", "key Escape", "wait 0.5");
        // The player is held kinematic on the checkpoint with time still running, despite Escape,
        // and the camera stays put.
        Assert.Equal(Find("CheckPoint").transform.position, Find("Player").transform.position);
        Assert.True(Get<Rigidbody2D>("Player").isKinematic && Time.timeScale == 1);
        Assert.Equal(camera, X("Main Camera"));

        Log.Clear();
        LevelManager.instance.PlayGems = LevelManager.instance.GemsDeductionValue = 3; // gems picked up before the checkpoint
        Do("click Unlock");
        Assert.Contains("audio CheckPointUnlockedSource", Log);
        // Unlocking spends 3 of the 5 keys and makes the first checkpoint the retry point.
        Assert.Equal(2, PlayerPrefs.GetInt("CheckPoint_Key"));
        Assert.Equal("_FirstCheckPoint", Game.GameRetryPoint);
        Do("wait 0.8");
        // By 0.8 seconds the player is released and the panel has closed.
        Assert.False(Hero.OnCheckPoint || Shown("BackPanel") || Get<Rigidbody2D>("Player").isKinematic);
        Do("wait 2.9");
        // The checkpoint collider is still off at 3.7 seconds. At 3.8 seconds, after the death and
        // the touch, it is on.
        Assert.False(Get<Collider2D>("CheckPoint").enabled);
        Do("wait 0.1", "call Player Die", "touch CheckPoint");
        Assert.True(Get<Collider2D>("CheckPoint").enabled);
        Do("click Save");
        // Saving now revives the player at the checkpoint and shows 3 gems.
        Assert.Equal(Find("CheckPoint").transform.position, Find("Player").transform.position);
        Assert.Equal("3", Get<Text>("PlayGems").text);

        // Too few keys: the error shows and no key is spent; Cancel closes the panel.
        Do("touch CheckPoint");
        Do("click Unlock");
        Assert.True(Shown("ErrorMessage"));
        // The failed unlock leaves the key count at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("CheckPoint_Key"));
        Log.Clear();
        Do("click Cancel", "wait 0.8");
        Assert.Contains("anim CheckPointPanel CheckPointUnlockPanelAnimationReturn", Log);
        Assert.False(Shown("ErrorMessage") || Hero.OnCheckPoint);
    }

    [Fact]
    public void LevelCompleteOpensTheNextLevelAndSavesTheStars()
    {
        Play(3, ("Total Coins", 10));
        Do("click InstructionButton", "touch StarOne", "touch StarThree");
        // Ten saved coins plus 40 play coins give the 50 saved on completion.
        LevelManager.instance.PlayCoins = 40;
        Do("call GamePlayController LevelComplete");
        Assert.Contains("anim LevelCompletePanel LevelCompletePanelAnimation", Log);
        // Completing level 3 opens level 4 at once.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Level4", "LevelLock4", "LevelInteractable4" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(50, PlayerPrefs.GetInt("Total Coins"));
        Do("wait 0.9");
        // The earned stars appear one at a time, the first by 0.9 seconds and the second by 1.7
        // seconds. Two pickups save 2 stars.
        Assert.True(Shown("LevelCompleteStar1") && !Shown("LevelCompleteStar2"));
        Do("wait 0.8");
        Assert.True(Shown("LevelCompleteStar2") && !Shown("LevelCompleteStar3"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelStars3"));
        Assert.Equal("40", Get<Text>("LevelCompleteCoins").text);
        Assert.False(Shown("Next"));
        Do("wait 0.3");
        // The Next button shows only after 2 seconds.
        Assert.True(Shown("Next"));
        Do("click Next", "wait 0.4");
        // Next still shows Level3 at 0.4 seconds and the map by 0.5 seconds, where button 4 is now
        // open.
        Assert.Equal("Level3", Scene);
        Do("wait 0.1");
        Assert.Equal("Levels", Scene);
        Assert.True(Get<Button>("LevelButton4").interactable);

        // Level 15 saved with 3 stars is finished with 2.
        Play(15, ("LevelStars15", 3));
        Do("click InstructionButton", "touch StarOne", "touch StarTwo", "call GamePlayController LevelComplete", "wait 2");
        // The boss win is saved and the earlier 3 stars are kept. Level 16 stays locked with only
        // these stars saved.
        Assert.Equal(1, PlayerPrefs.GetInt("BossLevel15"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level16"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStars15"));
    }
}
