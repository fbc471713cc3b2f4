/*
 * Plays levels 3, 15 and 31 and checks the level objects: bodies released on touch, switches and
 * timers, moving objects, the bonus stage, the boss and the reset after death or an obstacle. Each
 * test starts a level with Play and drives triggers with "touch", time with "wait" and buttons
 * with "click". It then reads transforms, bodies and the shared log. Saw checks a batch of log
 * lines and clears the log, so each batch covers only the steps since the last one. Turned and
 * Near hold the tolerances used for angles and positions.
 */
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>The level objects, resets, bonus stage and boss, one test per group.</summary>
public class LevelObjectTests : GameTest
{
    /// <summary>
    /// World position of the object with the given name.
    /// </summary>
    static Vector3 At(string name) => Find(name).transform.position;

    static float Z(string name) => Find(name).transform.rotation.eulerAngles.z;

    static RigidbodyType2D Body(string name) => Get<Rigidbody2D>(name).bodyType;

    /// <summary>
    /// Asserts that actual lies within the given distance of expected, 0.05 unless another is
    /// passed.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.05f) => Assert.InRange(actual, expected - within, expected + within);

    /// <summary>Asserts that each line was reported since the last check, then clears the log.</summary>
    static void Saw(params string[] lines)
    {
        // Every line must appear in the log. Order and repeats are ignored, and other lines may be
        // there too.
        Assert.Subset(Log.ToHashSet(), lines.ToHashSet());
        Log.Clear();
    }

    /// <summary>Degrees the object turned about z since it stood at from, -180 to 180.</summary>
    static float Turned(float from, string name) => (Z(name) - from + 540) % 360 - 180;

    /// <summary>
    /// Counts the launched ball clones in the scene.
    /// </summary>
    static int Balls => Host.AllObjects().Count(o => o.name == "FurBall(Clone)");

    [Fact]
    public void PlayerReleasesPlatformsPumpkinsStonesGroundAndTheCage()
    {
        // Level 31 starts its cage as a kinematic body and lets it fall after 1.5 seconds.
        Play(31);
        Assert.Equal(RigidbodyType2D.Kinematic, Body("Cage"));
        Do("wait 1.5");
        Assert.Equal(RigidbodyType2D.Dynamic, Body("Cage"));
        var released = new[] { "FallingPlatform", "BreakingGround", "ObjectShake", "FallingEnemy", "FallingStone", "Pumpkin1", "Pumpkin2", "Stone1", "Stone2", "SwitchGround" };
        // Each of these bodies stays kinematic until the matching trigger below is touched.
        Assert.All(released, b => Assert.Equal(RigidbodyType2D.Kinematic, Body(b)));
        // The eight touches together switch all ten bodies to dynamic, for example the pumpkin and
        // stone touches releasing two bodies each.
        Do("touch FallingPlatform", "touch BreakingGround", "touch FallingShakeObject", "touch RigidbodyFalseScript FallingEnemy",
            "touch RigidbodyFalseScript FallingStone", "touch BuzzerScript", "touch StoneBlast", "touch SwitchManagement");
        Assert.All(released, b => Assert.Equal(RigidbodyType2D.Dynamic, Body(b)));
        Assert.False(Get<ObjectShake>("ObjectShake").enabled);
        // Right after the switch is touched, the stone and manager switches show their other
        // state, and SwitchGround keeps the Ground tag.
        Assert.Equal(new object[] { false, true, false, true, "Ground" }, new object[] { Shown("StoneSwitch0"), Shown("StoneSwitch1"), Shown("SwitchManagementOn"), Shown("SwitchManagementOff"), Find("SwitchGround").tag });
        // At 4.9 seconds the switches have not flipped back yet.
        Do("wait 4.9");
        Assert.True(Shown("StoneSwitch1"));
        Do("wait 0.1");
        // By 5 seconds the switches are back, and SwitchGround has lost its Ground tag.
        Assert.Equal(new object[] { true, false, true, false, "Untagged" }, new object[] { Shown("StoneSwitch0"), Shown("StoneSwitch1"), Shown("SwitchManagementOn"), Shown("SwitchManagementOff"), Find("SwitchGround").tag });
        // SwitchGround stays dynamic after the switches flip back.
        Assert.Equal(RigidbodyType2D.Dynamic, Body("SwitchGround"));
    }

    [Fact]
    public void SwitchesAndTimersActOnTouchAndOverTime()
    {
        Play(3);
        // On level 3 LevelObject shows and ActivateLevelObject is hidden.
        Assert.Equal(new[] { true, false }, new[] { Shown("LevelObject"), Shown("ActivateLevelObject") });
        // Exactly one of the three bonus designs is shown.
        Assert.Single(new[] { 1, 2, 3 }, i => Shown("BonusDesign" + i));
        var z = Z("SlowRotationBlade");
        Do("wait 0.5");
        // The blade turns 90 degrees in half a second. Turned handles the wrap at 360: going from
        // 350 to 80 gives (80 - 350 + 540) % 360 - 180 = 90.
        Near(90, Turned(z, "SlowRotationBlade"), 1);

        // The level is started, and then each switch and trigger is touched once.
        // PlatformCollision is touched twice.
        Do("click InstructionButton", "touch SwitchForSlowRotation", "touch SwitchManager", "touch BuzzerScript", "touch PlayerCollisionWithEmpty",
            "touch StepAnimGroundScript", "touch PlaySpikeAnimation EmptyCollider", "touch HidePlatform", "touch ResetSprite", "touch MasroomTrigger",
            "touch PlatformCollision", "touch PlatformCollision");
        // The second PlatformCollision touch adds no second Walk trigger.
        Assert.Single(Log, "trigger Player Walk");
        Saw("show SlowRotationSwitchOff", "hide SlowRotationSwitchOn", "show SwitchGate", "hide SwitchManagerOff", "show SwitchManagerOn", "hide Buzzer",
            "show BuzzerPressed", "show FallingPumpkin", "show StopFire", "anim ResetAnimatorComponent FireOn", "anim StepGround1 StepDown",
            "anim PlaySpikeAnimation SpikeUp", "audio Player Bounce", "trigger Player Walk");
        // The mushroom trigger bounces the player straight up at 10.
        Assert.Equal(new Vector2(0, 10), PlayerOfGame.instance.PlayerRigidBody.velocity);
        Assert.Equal("MasroomPressed", Get<SpriteRenderer>("ResetSprite").sprite.name);
        var platform = Find("HidePlatform");
        // Touching HidePlatform turns off the platform's collider and that of its Bottom child.
        Assert.False(platform.GetComponent<Collider2D>().enabled || platform.transform.Find("Bottom").GetComponent<Collider2D>().enabled);
        z = Z("SlowRotationBlade");
        Do("wait 0.3");
        // Within 0.3 seconds the platform has faded to zero alpha, and the mushroom sprite is back
        // to its first form.
        Assert.Equal(0, platform.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal("Masroom", Get<SpriteRenderer>("ResetSprite").sprite.name);
        // The slow-rotation switch reverses the blade: -54 degrees in 0.3 seconds is the same 180
        // degrees a second, turned the other way.
        Near(-54, Turned(z, "SlowRotationBlade"), 1);
        Do("wait 0.3");
        // Step grounds 2, 3 and 4 go down at 0.6, 1.1 and 1.6 seconds after the touches. Each Saw
        // only sees its own window.
        Saw("anim StepGround2 StepDown");
        Do("wait 0.5");
        Saw("anim StepGround3 StepDown", "hide StopFire");
        Do("wait 0.5");
        Saw("anim StepGround4 StepDown", "show ParticleDust", "show DrillAnim");
        Do("wait 0.5");
        // At 2.1 seconds the slow-rotation switch turns back on.
        Saw("hide SlowRotationSwitchOff", "show SlowRotationSwitchOn");
        Do("wait 1.5");
        Saw("hide ParticleDust");
        Do("wait 1");
        z = Z("SlowRotationBlade");
        Do("wait 0.5");
        // By 5.1 seconds the blade turns forward again at 90 degrees per half second.
        Near(90, Turned(z, "SlowRotationBlade"), 1);
        Do("wait 3.5");
        // The drill animation hides by 8.6 seconds.
        Saw("hide DrillAnim");

        Do("touch MagicDot");
        // The magic dot puts the player right on its end point.
        Assert.Equal(At("MagicDotEnd"), At("Player"));
        Do("wait 0.1");
        // The camera follows 5 units ahead of the player.
        Near(At("Player").x + 5, At("Main Camera").x);
        var camera = At("Main Camera");
        // The stop trigger freezes the camera, while the player keeps running at 5.1 a second.
        // After one second the player stands near camera.x - 5 + 5.1.
        Do("touch StopCameraTrigger", "wait 1");
        Assert.Equal(camera, At("Main Camera"));
        Near(camera.x - 5 + 5.1f, At("Player").x, 0.2f);

        Log.Clear();
        // Leaving the platform trigger fires Flap, and touching it again fires Walk.
        Do("leave PlatformCollision", "touch PlatformCollision");
        Assert.Equal(new[] { "trigger Player Flap", "trigger Player Walk" }, Log.Where(l => l.StartsWith("trigger Player")));
    }

    [Fact]
    public void MoversBounceFollowTheirPathTurnShakeAndLaunchBalls()
    {
        Play(3);
        var start = At("Bounce");
        float low = start.y, high = start.y;
        var shaken = new System.Collections.Generic.List<Vector3>();
        var z = Z("BladeRotationLeft");
        var path = new[] { 1, 2, 3 }.Select(i => At("Point" + i)).ToArray();
        var visits = new[] { "FollowPath", "FollowPathLerp" }.ToDictionary(n => n, n => new System.Collections.Generic.List<int>());
        float walked = (At("FollowPath") - path[0]).magnitude;
        // 420 waits of 0.01 seconds sample 4.2 seconds of play.
        for (int frame = 0; frame < 7 * 60; frame++)
        {
            Do("wait 0.01");
            foreach (var (name, seen) in visits)
            {
                // Index of the path point within 0.21 of the mover, or -1. A visit is added only
                // when it differs from the last one, so lingering near a point counts once.
                int near = System.Array.FindIndex(path, p => (At(name) - p).magnitude < 0.21f);
                if (near >= 0 && (seen.Count == 0 || seen[^1] != near)) seen.Add(near);
            }
            // The bouncer moves only up and down.
            Assert.Equal(start.x, At("Bounce").x);
            low = System.Math.Min(low, At("Bounce").y);
            high = System.Math.Max(high, At("Bounce").y);
            shaken.Add(At("ObjectShake"));
            // Frame 53 ends 0.54 seconds in, by which time the left blade has turned 90 degrees.
            if (frame == 53) Near(90, Turned(z, "BladeRotationLeft"), 1);
            // At 0.6 seconds FollowPath stands 2 units further from Point1 than at the start.
            if (frame == 59) Near(walked + 2, (At("FollowPath") - path[0]).magnitude, 0.01f);
            // No ball exists at 1.06 seconds. One exists at 1.26 seconds, launched at (-4, 6).
            if (frame == 105) Assert.Equal(0, Balls);
            if (frame == 125) Assert.Equal(1, Balls);
            if (frame == 125) Assert.Equal(new Vector2(-4, 6), Host.AllObjects().First(o => o.name == "FurBall(Clone)").GetComponent<Rigidbody2D>().velocity);
        }
        // The bounce range is centred on y = 2 and spans between 2 and 4 units.
        Near(2, (low + high) / 2, 0.01f);
        Assert.InRange(high - low, 2, 4);
        foreach (var axis in new System.Func<Vector3, float>[] { v => v.x, v => v.y })
            Assert.InRange(shaken.Max(axis) - shaken.Min(axis), 0.05f, 0.1f);
        Assert.Equal(shaken.Count, shaken.Distinct().Count());
        // Once past its first point, each mover goes to Point2, then Point3, then back to Point2.
        Assert.All(visits.Values, seen => Assert.Equal(new[] { 1, 2, 1 }, seen.SkipWhile(i => i == 0).Take(3)));
        Assert.Equal(1, Balls);
    }

    [Fact]
    public void BonusStageGoesThroughGateGlideBonusAndBackToTheMainPoint()
    {
        Play(3);
        Do("click InstructionButton", "wait 0.5", "touch BonusGate");
        // The gate plays the bonus music, a bounce sound and its spring animation together.
        Saw("audio BonusMusic", "audio Player Bounce", "anim BonusGate BonusSpringJump");
        var player = At("Player");
        Do("wait 1");
        // In one second the player moves 5 units, and the distance to StartBonusLevel drops by the
        // same 5, so it heads straight for that point.
        Near(5, (At("Player") - player).magnitude, 0.1f);
        Near((At("StartBonusLevel") - player).magnitude - 5, (At("StartBonusLevel") - At("Player")).magnitude, 0.1f);
        Do("touch StartBonusLevel", "wait 1");
        Saw("hide Background", "show BonusBackground");
        // Reaching the bonus start turns off the script that moved the player there.
        Assert.False(Get<MoveTowardsBonus>("Player").enabled);
        Do("touch LoadBonus");
        Saw("show Fader", "anim Fader FadeIn", "hide _Particle");
        // The bonus stage raises the forward speed to 8.
        Assert.Equal(8, PlayerOfGame.instance.forwardSpeed);
        Do("touch BonusLevelCompleted", "wait 0.9");
        // Completing the bonus puts the player back at MainPoint after 0.9 seconds and by 1.1
        // seconds.
        Assert.NotEqual(At("MainPoint"), At("Player"));
        Do("wait 0.2");
        Assert.Equal(At("MainPoint"), At("Player"));
        Log.Clear();
        Find("Main Camera").transform.position = new Vector3(At("Main Camera").x, 20, 0); // as a bonus stage's camera would stand
        Do("touch MainPoint", "wait 0.5");
        // Touching MainPoint restores the theme music, the background and the particles, and fades
        // the fader out.
        Saw("audio ThemeMusic", "hide BonusBackground", "show Background", "anim Fader FadeOut", "show _Particle", "hide Fader");
        // It also drops the speed back to 5 and brings the camera back to y = 0.
        Assert.Equal(5, PlayerOfGame.instance.forwardSpeed);
        Assert.Equal(0, At("Main Camera").y);
        // The mission slider reads the camera's x plus 100.
        Near(At("Main Camera").x + 100, Get<UnityEngine.UI.Slider>("MissionSlider").value, 0.2f);
    }

    [Fact]
    public void BossFollowsThePlayerUntilEachStopColliderSendsItToItsPoint()
    {
        // On level 15 the boss fight starts after 26.5 seconds of play. The three stop colliders
        // are tried in order.
        Play(15);
        Do("click InstructionButton", "wait 26.5");
        foreach (var (stop, point) in new[] { ("StopBounceColliderOne", "FirstPoint"), ("StopBounceColliderTwo", "SecondPoint"), ("StopBounceCollider", "EndPoint") })
        {
            Do("touch BounceCollider", "wait 0.5");
            Assert.True(PlayerOfGame.instance.ShouldMoveEnemy);
            // While following, the boss stays 10 units ahead of the player and within 2 units of y
            // = 0.
            Assert.Equal(At("Player").x + 10, At("BossEnemy").x);
            Assert.InRange(At("BossEnemy").y, -2, 2);
            Do("touch " + stop, "wait 6");
            Assert.False(PlayerOfGame.instance.ShouldMoveEnemy);
            // Each stop collider ends the follow, and within 6 seconds the boss stands on its own
            // point.
            Assert.Equal(At(point), At("BossEnemy"));
        }
    }

    [Fact]
    public void ObstacleResetOrReviveRestoresResetObjectsAndDestroysBossLevelObjects()
    {
        // With 500 coins the coin hint shows from the start.
        Play(15, ("Total Coins", 500));
        Assert.True(Shown("CoinHint"));
        Do("click InstructionButton", "touch ResetRigidbody", "touch ResetAlpha", "touch ResetColliderState", "touch BuzzerScript",
            "touch PlayerCollisionWithEmpty", "touch StarOne", "wait 0.5");
        // What the level's animations would change, that nothing in src/ changes.
        Find("ResetScale").transform.localScale = new Vector3(2, 2, 1);
        Get<Collider2D>("ResetColliderTrigger").isTrigger = false;
        Get<FollowPath>("ResetFollowPathComponent").enabled = false;
        // This is the state before the reset: the body is dynamic, the alpha is 0, the collider is
        // off, the buzzer is pressed and the star hint shows.
        Assert.Equal(new object[] { RigidbodyType2D.Dynamic, 0f, false, true, true, true }, new object[] { Body("ResetRigidbody"),
            Get<SpriteRenderer>("ResetAlpha").color.a, Get<Collider2D>("ResetColliderState").enabled, Get<Animator>("ResetAnimatorComponent").enabled,
            Shown("BuzzerPressed"), Shown("StarHint") });
        Assert.NotEqual(2, At("ResetPosition").y);
        Assert.NotEqual(0, Z("ResetRotation"));
        Log.Clear();

        // Touching ResetObstacleState raises the reset flag and turns off its own collider.
        Do("touch ResetObstacleState");
        Assert.True(GamePlayController.instance.ShouldResetObstaclePosition);
        Assert.False(Get<Collider2D>("ResetObstacleState").enabled);
        // Every reset target returns to its start: kinematic body, full alpha with both colliders
        // on, animator off, trigger restored, path follower on, unit scale, y = 2 and zero
        // rotation.
        Assert.Equal(new object[] { RigidbodyType2D.Kinematic, 1f, true, true, true, false, true, true, Vector3.one, 2f, 0f },
            new object[] { Body("ResetRigidbody"), Get<SpriteRenderer>("ResetAlpha").color.a, Get<Collider2D>("ResetAlpha").enabled,
                Find("ResetAlpha").transform.Find("Bottom").GetComponent<Collider2D>().enabled, Get<Collider2D>("ResetColliderState").enabled,
                Get<Animator>("ResetAnimatorComponent").enabled, Get<Collider2D>("ResetColliderTrigger").isTrigger, Get<FollowPath>("ResetFollowPathComponent").enabled,
                Find("ResetScale").transform.localScale, At("ResetPosition").y, Z("ResetRotation") });
        // The reset also undoes the buzzer, hides the pumpkin and the hints, and raises all four
        // step grounds.
        Saw("show Buzzer", "hide BuzzerPressed", "hide FallingPumpkin", "hide CoinHint", "hide StarHint",
            "anim StepGround1 StepUp", "anim StepGround2 StepUp", "anim StepGround3 StepUp", "anim StepGround4 StepUp");
        Do("wait 0.1");
        // The flag lasts under 0.1 seconds. On level 15 the reset destroys DestroyObjects.
        Assert.False(GamePlayController.instance.ShouldResetObstaclePosition);
        Assert.Null(Find("DestroyObjects"));
        Do("wait 2.8");
        // The reset trigger stays off at 2.9 seconds and is back on by 3.1 seconds.
        Assert.False(Get<Collider2D>("ResetObstacleState").enabled);
        Do("wait 0.2", "touch StarOne");
        Assert.True(Get<Collider2D>("ResetObstacleState").enabled);
        // The star's second pickup does not bring the star hint back.
        Assert.DoesNotContain("show StarHint", Log);

        // A death followed by a paid save runs the same reset, so the touched body is kinematic
        // again.
        Do("touch ResetRigidbody", "call Player Die", "click Save");
        Assert.Equal(RigidbodyType2D.Kinematic, Body("ResetRigidbody"));
    }
}
