/*
 * Builds one level's core in a fixed order: controller, holders, player and camera first, then
 * sound and the canvas panels, then the world objects, and last the objects from AddLevelObjects.
 * GamePlayController and PlayerOfGame take most references, public ones by plain assignment and
 * others through SceneKit's Set, which throws MissingFieldException for a name it cannot find.
 * Along the path x grows: coins at 10 to 14, stars at 20, 40 and 60, the key at 70, EnemyDieHolder
 * at 75, the checkpoint at 80, the bonus gate at 100, its markers from 105 to 135, and the boss at
 * 150 with points up to 200.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using static SceneKit;

/// <summary>
/// Level1..Level45: one builder, the number from the name. The core of a level (controller and
/// panels, player, camera, sound, stars, coins, boss, bonus gate); AddLevelObjects adds one object
/// for each level script. Panels that an animation brings in stay active so their Animator plays.
/// </summary>
public static partial class Scenes
{
    static partial void RegisterLevels()
    {
        // Each level registers with index -1, as LoadingScene does; the lambda holds the build
        // until Host invokes it.
        for (int i = 1; i <= 45; i++)
        {
            // A C# for loop shares one variable across all iterations, so without this copy every
            // lambda would see its final value, 46.
            int n = i;
            Host.AddScene("Level" + n, -1, () => LevelScene(n));
        }
    }

    /// <summary>
    /// Its body is in LevelObjects.cs. C# drops calls to a partial void method that has no
    /// implementation.
    /// </summary>
    static partial void AddLevelObjects(int level);

    static void LevelScene(int n)
    {
        var canvas = Obj("Canvas");
        var gpc = New<GamePlayController>();
        var scripts = Obj("Scripts");
        var volume = New<AdjustVolumeGamePlay>(scripts);
        var world = New<ScrollWorldAtPause>(scripts);
        var players = Obj("Players");
        var player = Obj("Player", players, tag: "Player");
        var hero = Add<PlayerOfGame>(player);
        // The camera starts at x 5 with both of its scripts disabled; its InstructionCollider
        // child is a trigger.
        var cameraObject = Obj("Main Camera", tag: "MainCamera", x: 5);
        Add<Camera>(cameraObject);
        Add<CameraScript>(cameraObject).enabled = false;
        Add<MoveCameraToStart>(cameraObject).enabled = false;
        Obj("_Particle", cameraObject);
        Collider<CircleCollider2D>(Obj("InstructionCollider", cameraObject));

        // Sound: seven sources, and the settings' button pairs on the pause panel.
        foreach (var source in new[] { "ThemeMusic", "BonusMusic", "ClickSource", "CountDownSource", "CoinSource", "StarAudioSource", "CheckPointUnlockedSource" })
            Set(volume, source, Audio(source, volume.gameObject));

        // HUD.
        var back = Obj("BackPanel", canvas, false);
        gpc.BackPanel = back;
        var slider = New<Slider>(canvas, "MissionSlider");
        // One slider serves both MissionProgress and Progressbar.
        Set(gpc, "MissionProgress", slider.gameObject);
        Set(gpc, "Progressbar", slider.gameObject);
        // PlayCoinsText gets the GameObject, while GemsText gets the Text component itself.
        Set(gpc, "PlayCoinsText", Text("PlayCoins", canvas, "0").gameObject);
        Set(gpc, "GemsText", Text("PlayGems", canvas, "0"));
        // A solid circle collider, not a trigger, at (-8, 4) under the canvas.
        Collider<CircleCollider2D>(Obj("HeaderCoin", canvas, tag: "HeaderCoin", x: -8, y: 4), false);
        Set(gpc, "InstructionButton", Button("InstructionButton", canvas, gpc.PlayGame, false));
        Set(gpc, "PauseButton", Button("PauseButton", canvas, gpc.PauseGame));
        // The lambda reads hero, which is created above. The button starts inactive and is also
        // handed to the player as FlapButton.
        var flap = Button("FlapButton", canvas, () => hero.FlapTheBird(), false);
        var hints = new GameObject[6];
        string[] hintNames = { "CoinHint", "StarHint", "EnemyHint", "CheckPointKeyHint", "CheckPointHint", "MasroomHint" };
        // Names pair with slots by index; InstructionPanelScript on the player gets these six
        // inactive hints.
        for (int i = 0; i < hints.Length; i++) hints[i] = Obj(hintNames[i], canvas, false);

        // Game over.
        var gameOver = Anim("GameOverPanel", canvas);
        Set(gpc, "GameOverPanel", gameOver.gameObject);
        Set(gpc, "GameOverPanelAnimation", gameOver);
        Set(gpc, "CoinsTextGOP", Text("GameOverCoins", gameOver.gameObject, "0"));
        // The Retry and Restart buttons get no listener here; the controller receives their Button
        // components instead.
        Set(gpc, "RetryGameButton", Button("Retry", gameOver.gameObject).GetComponent<Button>());
        Button("GameOverHome", gameOver.gameObject, gpc.GoToMenuButton);

        // Level complete.
        var complete = Anim("LevelCompletePanel", canvas);
        Set(gpc, "LevelCompletePanel", complete.gameObject);
        Set(gpc, "LevelCompletePanelAnimation", complete);
        Set(gpc, "CoinsTextLCP", Text("LevelCompleteCoins", complete.gameObject, "0"));
        Set(gpc, "TotalCoinsTextLCP", Text("LevelCompleteTotalCoins", complete.gameObject, "0"));
        // Next starts hidden, and so do the three completion stars below.
        Set(gpc, "LCPButton", Button("Next", complete.gameObject, gpc.LoadNextLevel, false));
        Set(gpc, "RestartGameButton", Button("Restart", complete.gameObject).GetComponent<Button>());
        Button("LevelCompleteHome", complete.gameObject, gpc.GoToMenuButton);
        Set(gpc, "EnableStarsObject", new[] { Obj("LevelCompleteStar1", complete.gameObject, false), Obj("LevelCompleteStar2", complete.gameObject, false), Obj("LevelCompleteStar3", complete.gameObject, false) });

        // Save me: the countdown bar, the price and the save button.
        var saveMe = Anim("SaveMePanel", canvas, false);
        // Unlike the other animated panels, Save me is created inactive.
        Set(gpc, "SaveMePanel", saveMe.gameObject);
        Set(gpc, "SaveMePanelAnimation", saveMe);
        Set(gpc, "TotalCoins_SaveMe", Text("SaveMeTotalCoins", saveMe.gameObject));
        Set(gpc, "RequiredCoins_SaveMe", Text("SaveMePrice", saveMe.gameObject));
        // Reads the CountDownSource that the sound loop filled, so this must come after that loop.
        Set(gpc, "CountDown", volume.CountDownSource);
        // Adds Image first, then adds RPB to the same object through the returned Image's
        // gameObject.
        Add<Image>(Obj("RPB", saveMe.gameObject)).gameObject.AddComponent<RPB>();
        Button("Save", saveMe.gameObject, gpc.RestartAfterSave);

        var purchase = Anim("CoinPurchasePanel", canvas);
        Set(gpc, "CoinPurchasePanelAnimator", purchase);
        Button("ClosePurchase", purchase.gameObject, gpc.CloseBuyOneUpPanel);

        // Pause, with its resume countdown and the quit panel.
        var pause = Anim("PausePanel", canvas);
        Set(gpc, "PausePanel", pause.gameObject);
        Set(gpc, "PausePanelAnimation", pause);
        Set(gpc, "WorldNumber", Text("WorldNumber", pause.gameObject).gameObject);
        Set(gpc, "ResumeButton", Button("Resume", pause.gameObject).GetComponent<Button>());
        Button("Exit", pause.gameObject, gpc.ExitGame);
        Button("PauseHome", pause.gameObject, gpc.GoToMenuButton);
        Button("PauseRetry", pause.gameObject, gpc.RestartGame);
        // Each pair is off then on; both buttons start inactive and call the same toggle method.
        Set(volume, "Sound", new[] { Button("SoundOff", pause.gameObject, volume.ChangeSoundPreferenceFromGamePlay, false), Button("SoundOn", pause.gameObject, volume.ChangeSoundPreferenceFromGamePlay, false) });
        Set(volume, "Music", new[] { Button("MusicOff", pause.gameObject, volume.ChangeMusicPreferenceFromGamePlay, false), Button("MusicOn", pause.gameObject, volume.ChangeMusicPreferenceFromGamePlay, false) });
        // Three blank world sprites, plus an Image under the pause panel to show one of them.
        Set(world, "WorldSprite", new[] { Asset<Sprite>("World1"), Asset<Sprite>("World2"), Asset<Sprite>("World3") });
        Set(world, "WorldSpriteHolder", New<Image>(pause.gameObject, "WorldImage"));
        Set(gpc, "WaitToResume3", Obj("WaitToResume3", canvas, false));
        Set(gpc, "WaitToResume2", Obj("WaitToResume2", canvas, false));
        // The three resume countdown objects start hidden.
        Set(gpc, "WaitToResume1", Obj("WaitToResume1", canvas, false));
        var quit = Obj("QuitPanel", canvas, false);
        Set(gpc, "QuitPanel", quit);
        Set(gpc, "YesButton", Button("Yes", quit, gpc.QuitScene));
        Set(gpc, "NoButton", Button("No", quit, gpc.CancelQuit));

        // Checkpoint unlock, the checkpoint that opens it, and a key and an enemy for their hints.
        var checkPoint = Anim("CheckPointPanel", canvas);
        // These two references are public and assigned directly, while the 0.8 s clip and the
        // hidden error text go through Set.
        gpc.CheckPointPanel = checkPoint.gameObject;
        gpc.CheckPointUnlockPanelAnimation = checkPoint;
        Set(gpc, "CheckPointUnlockPanelAnimationClip", Clip("CheckPointUnlockPanelAnimation", 0.8f));
        Set(gpc, "ErrorMessage", Text("ErrorMessage", checkPoint.gameObject, "Not enough keys", false).gameObject);
        Button("Unlock", checkPoint.gameObject, gpc.UnlockCheckPoint);
        Button("Cancel", checkPoint.gameObject, gpc.CancelUnlockCheckPoint);
        var landing = Obj("CheckPoint", tag: "CheckpointOne", x: 80);
        Collider<CircleCollider2D>(landing);
        // Set takes RequiredKey as an object, so 3 is boxed.
        Set(Add<CheckPointTrigger>(landing), "RequiredKey", 3);
        Collider<CircleCollider2D>(Obj("CheckPointKey", tag: "CheckPointKey", x: 70));
        Collider<CircleCollider2D>(Obj("EnemyDieHolder", tag: "EnemyDieHolder", x: 75));

        // Controller's other references.
        gpc.Player = player;
        Set(gpc, "Players", players);
        Set(gpc, "Scripts", scripts);
        Set(gpc, "FaderBonusScene", Obj("FaderBonusScene", canvas, false));
        gpc.FaderAnimation = Clip("FadeIn", 0.5f);
        gpc.CameraMaxPos = 300;
        // A kinematic, solid cage at (2, 3); AddLevelObjects finds it by name and adds CageDown.
        var cage = Obj("Cage", x: 2, y: 3);
        Add<Animator>(cage);
        Add<Rigidbody2D>(cage).isKinematic = true;
        Collider<PolygonCollider2D>(cage, false);
        Set(gpc, "CageAnimator", cage);
        var header = Obj("HeaderCollider", y: 5);
        Collider<PolygonCollider2D>(header, false);
        Set(gpc, "HeaderCollider", header);

        // The player.
        var body = Add<Rigidbody2D>(player);
        Collider<PolygonCollider2D>(player, false);
        // A second collider, a circle, is solid and disabled, so only the polygon collider acts at
        // start.
        Collider<CircleCollider2D>(player, false).enabled = false;
        hero.PlayerRigidBody = body;
        hero.CharacterAnimation = Add<Animator>(player);
        hero.PlayerAudio = Add<AudioSource>(player);
        hero.FlapClip = Asset<AudioClip>("Flap");
        hero.DieClip = Asset<AudioClip>("Die");
        hero.CheckPointLandClip = Asset<AudioClip>("CheckPointLand");
        hero.StarPickUpClip = Asset<AudioClip>("StarPickUp");
        hero.KeyPickUpClip = Asset<AudioClip>("KeyPickUp");
        hero.LevelCompleteClip = Asset<AudioClip>("LevelComplete");
        hero.BoosterPickUpClip = Asset<AudioClip>("BoosterPickUp");
        hero.BounceClip = Asset<AudioClip>("Bounce");
        hero.EnemyDieClip = Asset<AudioClip>("EnemyDie");
        hero.GameOverClip = Asset<AudioClip>("GameOver");
        // forwardSpeed and TempFS_2 both start at 5.
        hero.forwardSpeed = 5;
        hero.TempFS_2 = 5;
        hero.BoosterTime = 3;
        hero.FlapButton = flap;
        // Root markers: StartSaveMePoint at x 2 and EnemyTempPosition far off at (-100, -100).
        hero.StartSaveMePoint = Obj("StartSaveMePoint", x: 2);
        hero.EnemyTempPosition = Obj("EnemyTempPosition", x: -100, y: -100);
        Add<MoveTowardsBonus>(player).enabled = false;
        Set(Add<InstructionPanelScript>(player), "InstructionPanel", hints);

        // The boss and its points.
        var boss = Obj("BossEnemy", x: 150);
        Collider<CircleCollider2D>(boss);
        Add<MoveToFirstPoint>(boss).FirstPoint = Obj("FirstPoint", x: 160, y: 2);
        Add<MoveToSecondPoint>(boss).SecondPoint = Obj("SecondPoint", x: 170, y: -2);
        Add<MoveToEndPoint>(boss).EndPoint = Obj("EndPoint", x: 200);
        // The three movers start disabled, while Bounce_Move stays enabled with VerticalSpeed 2
        // and amptitude 2.
        foreach (var mover in new Behaviour[] { boss.GetComponent<MoveToFirstPoint>(), boss.GetComponent<MoveToSecondPoint>(), boss.GetComponent<MoveToEndPoint>() }) mover.enabled = false;
        var bounce = Add<Bounce_Move>(boss);
        bounce.VerticalSpeed = 2;
        bounce.amptitude = 2;
        hero.BossEnemy = boss;

        // The bonus stage: gate, points, backgrounds and fader.
        var gate = Obj("BonusGate", tag: "BonusGate", x: 100);
        Add<Animator>(gate);
        Collider<CircleCollider2D>(gate);
        // Each marker is a trigger tagged with its own name: StartBonusLevel (105, 20), LoadBonus
        // (110, 20), BonusLevelCompleted (130, 20) and MainPoint (135, 0).
        foreach (var (name, x, y) in new[] { ("StartBonusLevel", 105f, 20f), ("LoadBonus", 110f, 20f), ("BonusLevelCompleted", 130f, 20f), ("MainPoint", 135f, 0f) })
            Collider<CircleCollider2D>(Obj(name, tag: name, x: x, y: y));
        // Found by name, so these lookups must come after the loop above creates the markers.
        hero.BonusLevelCompletedPoint = Host.Find("BonusLevelCompleted");
        hero.SaveMePointAfterBonus = Obj("SaveMePointAfterBonus", x: 135);
        Set(hero, "MainPoint", Host.Find("MainPoint"));
        // Background starts active and BonusBackground inactive.
        Set(hero, "Background", new[] { Obj("Background"), Obj("BonusBackground", active: false) });
        var fader = Anim("Fader", canvas, false);
        Set(hero, "Fader", fader.gameObject);

        // Stars and coins.
        string[] stars = { "StarOne", "StarTwo", "StarThree" };
        for (int i = 0; i < stars.Length; i++)
        {
            // Stars stand at x 20, 40 and 60, and (StarState)i gives them the enum values 0, 1 and
            // 2 in that order.
            var star = Obj(stars[i], tag: stars[i], x: 20 + 20 * i);
            Collider<CircleCollider2D>(star);
            Add<SpriteRenderer>(star);
            Add<StarTrigger>(star).Point = (StarState)i;
            Add<StarManagement>(star).Point = CoinState.StartPoint;
            Add<ResetColliderState>(star);
            Obj("StarParticle", star);
            Obj("StarParticle_Picked", star, false);
        }
        for (int i = 1; i <= 3; i++)
        {
            // Coins stand at x 10, 12 and 14, all tagged Coin, each with a hidden Coin_PickUp
            // child.
            var coin = Obj("Coin" + i, tag: "Coin", x: 8 + 2 * i);
            Collider<CircleCollider2D>(coin);
            var magnet = Add<MagnetCoin>(coin);
            magnet.CountCoins = 5;
            Set(magnet, "Coin_PickUp", Obj("Coin_PickUp", coin, false));
        }

        // Runs last because it looks up Player and Cage by name.
        AddLevelObjects(n);
    }
}
