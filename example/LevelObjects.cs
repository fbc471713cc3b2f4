/*
 * Builds one object for each remaining level script on top of a finished level core, and fills
 * their fields directly or through SceneKit's Set. A running x starts at 1000, and Ahead raises it
 * by 10 before each use, at y 2, so objects land in call order at 1010, 1020 and on. Local helpers
 * stack up: Body adds a kinematic rigidbody and a solid polygon collider, Trigger adds a trigger
 * circle, and Script places a trigger object ahead and adds T to it. Player and Cage are looked up
 * by name, so LevelScene must create them before it calls in.
 */
using UnityEngine;
using UnityStandIn;
using static SceneKit;

/// <summary>
/// The level scripts that the core of Level&lt;n&gt; doesn't place: one object for each, named after
/// its script, with what it needs, and the boss stage's triggers. Drilling stands 7.5 above the
/// player's path at x = 10 (the player is its star, so it fires as the player passes); the others
/// stand far ahead, from x = 1010, since they act on their own or on `touch`.
/// </summary>
public static partial class Scenes
{
    static partial void AddLevelObjects(int level)
    {
        // Drilling's star is set to this object below.
        var player = Host.Find("Player");
        float x = 1000;
        // x += 10 yields the new value, so each call both advances x and uses it.
        GameObject Ahead(string name, string tag = null, bool active = true) => Obj(name, tag: tag, x: x += 10, y: 2, active: active);
        // Offsets are local to the parent, because Obj sets localPosition after parenting.
        GameObject Child(string name, GameObject parent, bool active = true, string tag = null, float dx = 0, float dy = 0) => Obj(name, parent, active, tag, dx, dy);
        // Kinematic, so it stays put until a script changes it; the polygon collider is solid, not
        // a trigger.
        GameObject Body(GameObject go) { Add<Rigidbody2D>(go).isKinematic = true; Collider<PolygonCollider2D>(go, false); return go; }
        GameObject Trigger(GameObject go) { Collider<CircleCollider2D>(go); return go; }
        T Script<T>(string tag = null) where T : Component => Add<T>(Trigger(Ahead(typeof(T).Name, tag)));
        // A platform shape: solid collider, renderer, and a solid Bottom child one unit below.
        // HidePlatform comes last, so the renderer and both colliders are already on the object
        // when it is attached.
        void Hiding(GameObject go)
        {
            Collider<PolygonCollider2D>(go, false);
            Add<SpriteRenderer>(go);
            Collider<PolygonCollider2D>(Child("Bottom", go, dy: -1), false);
            Add<HidePlatform>(go);
        }

        // On their own: they act at start or every frame.
        Set(Add<ActivateLevelObject>(Ahead("ActivateLevelObject")), "LevelObject", Ahead("LevelObject", active: false));
        var designs = Ahead("InstantiateBonusDesign");
        // Three inactive designs at the holder's own position.
        Set(Add<InstantiateBonusDesign>(designs), "BonusDesigns", new[] { Child("BonusDesign1", designs, false), Child("BonusDesign2", designs, false), Child("BonusDesign3", designs, false) });
        Bounce Bobbing(GameObject go)
        {
            var b = Add<Bounce>(go);
            // Chained assignments: both start values are 1 and both end values are 2.
            // ResetPosition's object reuses this setup.
            b.StartMoveRange = b.StartMoveSpeed = 1;
            b.EndMoveRange = b.EndMoveSpeed = 2;
            return b;
        }
        Bobbing(Ahead("Bounce"));
        Add<BladeRotationLeft>(Ahead("BladeRotationLeft"));
        var fur = Add<FurSpikGenerate>(Ahead("FurSpikGenerate"));
        // The ball is a root trigger parked at (-1000, -1000), and the field holds its
        // Rigidbody2D, not the GameObject.
        fur.furBall = Add<Rigidbody2D>(Trigger(Obj("FurBall", x: -1000, y: -1000)));
        fur.xPos = -4; fur.yPos = 6;
        var path = Add<PathDefinition>(Ahead("PathDefinition"));
        // Local points (0, 0), (4, 0) and (4, 4) from the path object.
        path.Points = new[] { Child("Point1", path.gameObject).transform, Child("Point2", path.gameObject, dx: 4).transform, Child("Point3", path.gameObject, dx: 4, dy: 4).transform };
        // Each follower gets its own object ahead, but all share this one path and speed 2; only
        // the follow type differs.
        FollowPath Follow(string name, FollowPath.FollowType type)
        {
            var follow = Add<FollowPath>(Ahead(name));
            follow.path = path;
            follow.Type = type;
            follow.speed = 2;
            return follow;
        }
        Follow("FollowPath", FollowPath.FollowType.MoveTowards);
        Follow("FollowPathLerp", FollowPath.FollowType.Lerp);
        // The reset component sits on the same object as the third follower.
        Add<ResetFollowPathComponent>(Follow("ResetFollowPathComponent", FollowPath.FollowType.MoveTowards).gameObject);
        var slow = Add<SwitchForSlowRotation>(Trigger(Ahead("SwitchForSlowRotation")));
        // The on switch starts shown and the off switch hidden; the blade is a child 3 above.
        Set(slow, "Switch_on", Child("SlowRotationSwitchOn", slow.gameObject));
        Set(slow, "Switch_off", Child("SlowRotationSwitchOff", slow.gameObject, false));
        Set(slow, "Blade", Child("SlowRotationBlade", slow.gameObject, dy: 3));
        // A root object placed directly, so x does not advance.
        var drill = Add<Drilling>(Obj("Drilling", x: 10, y: 7.5f));
        drill.StarObj = player;
        Set(drill, "ParticleDust", Child("ParticleDust", drill.gameObject, false));
        Set(drill, "DrillAnim", Child("DrillAnim", drill.gameObject, false));
        Set(drill, "DrillAnimUp", Clip("DrillAnimUp", 1.5f));
        var cage = Host.Find("Cage");
        // Skipped when no object named Cage exists.
        if (cage != null) Add<CageDown>(cage);

        // Released by the player.
        Add<FallingPlatform>(Body(Ahead("FallingPlatform")));
        Add<BreakingGround>(Body(Ahead("BreakingGround")));
        var shake = Add<ObjectShake>(Body(Ahead("ObjectShake")));
        var shakeTrigger = Script<FallingShakeObject>();
        Set(shakeTrigger, "ShakeObject", shake.gameObject);
        // Both fields get the same shaking object.
        Set(shakeTrigger, "Obj", shake.gameObject);
        var blast = Script<StoneBlast>();
        // Two solid stones tagged Stone, 5 above the trigger, the second 2 to the right; of the
        // two switches, only StoneSwitch0 starts active.
        Set(blast, "Stone", new[] { Body(Child("Stone1", blast.gameObject, tag: "Stone", dy: 5)), Body(Child("Stone2", blast.gameObject, tag: "Stone", dx: 2, dy: 5)) });
        Set(blast, "Switch", new[] { Child("StoneSwitch0", blast.gameObject), Child("StoneSwitch1", blast.gameObject, false) });
        var rigid = Script<RigidbodyFalseScript>();
        Body(Child("FallingEnemy", rigid.gameObject, tag: "Enemy", dy: 4));
        Body(Child("FallingStone", rigid.gameObject, tag: "Stone", dx: 2, dy: 4));
        var management = Script<SwitchManagement>();
        Set(management, "Switch_on", Child("SwitchManagementOn", management.gameObject));
        Set(management, "Switch_off", Child("SwitchManagementOff", management.gameObject, false));
        // GroundRB takes the Rigidbody2D of a body child 2 below.
        Set(management, "GroundRB", Body(Child("SwitchGround", management.gameObject, dy: -2)).GetComponent<Rigidbody2D>());

        // Switches and timers.
        var manager = Script<SwitchManager>();
        // Here the off switch starts active and the on switch inactive, the reverse of
        // SwitchManagement; the gate starts hidden, 5 to the right.
        Set(manager, "Switch_off", Child("SwitchManagerOff", manager.gameObject));
        Set(manager, "Switch_on", Child("SwitchManagerOn", manager.gameObject, false));
        Set(manager, "Gate", Child("SwitchGate", manager.gameObject, false, dx: 5));
        // The holder starts inactive, while its two pumpkins are separate, active root bodies at
        // the next two x steps.
        var pumpkins = Ahead("FallingPumpkin", active: false);
        Set(Add<FallingPumpkin>(pumpkins), "Pumpkins", new[] { Body(Ahead("Pumpkin1")), Body(Ahead("Pumpkin2")) });
        var buzzer = Script<BuzzerScript>();
        // BuzzerScript and ResetBuzzer share this one array instance; each gets its own array
        // holding the pumpkin holder.
        var buzzers = new[] { Child("Buzzer", buzzer.gameObject), Child("BuzzerPressed", buzzer.gameObject, false) };
        Set(buzzer, "Buzzer", buzzers);
        Set(buzzer, "ScriptObject", new[] { pumpkins });
        var resetBuzzer = Add<ResetBuzzer>(Ahead("ResetBuzzer"));
        Set(resetBuzzer, "Buzzer", buzzers);
        Set(resetBuzzer, "ScriptObject", new[] { pumpkins });
        var fire = Add<Animator>(Ahead("ResetAnimatorComponent"));
        // The fire Animator starts disabled. StopFire, on an inactive object, gets it with the
        // name FireOn, and PlayerCollisionWithEmpty is given StopFire's object.
        fire.enabled = false;
        Add<ResetAnimatorComponent>(fire.gameObject);
        var stopFire = Add<StopFire>(Ahead("StopFire", active: false));
        Set(stopFire, "FireAnimator", fire);
        stopFire.AnimationName = "FireOn";
        Set(Script<PlayerCollisionWithEmpty>(), "ScriptObject", new[] { stopFire.gameObject });
        var steps = Script<StepAnimGroundScript>();
        // Both step scripts share these four animators; clip names pair with them by index,
        // StepDown in one script and StepUp in the other.
        var grounds = new Animator[4];
        for (int i = 0; i < grounds.Length; i++) grounds[i] = Anim("StepGround" + (i + 1), steps.gameObject);
        Set(steps, "Plateform", grounds);
        Set(steps, "PlatformAnimClip", new[] { "StepDown", "StepDown", "StepDown", "StepDown" });
        var reverse = Add<ReverseStepAnimGround>(Ahead("ReverseStepAnimGround"));
        Set(reverse, "Platform", grounds);
        Set(reverse, "PlatformAnimClip", new[] { "StepUp", "StepUp", "StepUp", "StepUp" });
        var spike = Script<PlaySpikeAnimation>();
        Add<Animator>(spike.gameObject);
        Set(spike, "SpikeAnimationClip", "SpikeUp");
        Trigger(Ahead("EmptyCollider", "EmptyCollider"));
        Hiding(Ahead("HidePlatform"));
        var sprite = Script<ResetSprite>();
        Add<SpriteRenderer>(sprite.gameObject).sprite = Asset<Sprite>("Masroom");
        // Sprite one is the same asset already on the renderer; sprite two is a separate
        // MasroomPressed asset.
        Set(sprite, "masroomSpriteOne", sprite.GetComponent<SpriteRenderer>().sprite);
        Set(sprite, "masroomSpriteTwo", Asset<Sprite>("MasroomPressed"));
        Script<MasroomTrigger>("Masroom");
        var dot = Script<MagicDot>();
        // Adds 40 before the next Ahead adds its 10, so the two dots stand 50 apart, at 1350 and
        // 1400 with the calls above.
        x += 40;
        dot.SecondEndMagicDot = Trigger(Ahead("MagicDotEnd"));
        // Each MagicDot's SecondEndMagicDot names the other object, so the pair links both ways.
        Add<MagicDot>(dot.SecondEndMagicDot).SecondEndMagicDot = dot.gameObject;
        Script<StopCameraTrigger>();
        Add<PlatformCollision>(Body(Ahead("PlatformCollision")));

        // Resets: each with the script whose change it undoes, where one in src/ makes it.
        Script<ResetObstacleState>();
        // Add returns the component, so .gameObject gets back to the object the first script went
        // onto, and the reset joins it there.
        Add<ResetPosition>(Bobbing(Ahead("ResetPosition")).gameObject);
        Add<ResetRotation>(Add<BladeRotationLeft>(Ahead("ResetRotation")).gameObject);
        Add<ResetScale>(Ahead("ResetScale"));
        Add<ResetRigidbody>(Add<FallingPlatform>(Body(Ahead("ResetRigidbody"))).gameObject);
        var alpha = Ahead("ResetAlpha");
        Hiding(alpha);
        Add<ResetAlpha>(alpha);
        var colliderState = Ahead("ResetColliderState");
        Hiding(colliderState);
        Add<ResetColliderState>(colliderState);
        Add<ResetColliderTrigger>(Trigger(Ahead("ResetColliderTrigger")));
        Add<DestroyObjects>(Ahead("DestroyObjects"));

        // The boss stage's triggers, each tagged as its name, for PlayerOfGame to switch the boss.
        foreach (var (name, at) in new[] { ("BounceCollider", 140f), ("StopBounceColliderOne", 155f), ("StopBounceColliderTwo", 165f), ("StopBounceCollider", 190f) })
            Trigger(Obj(name, tag: name, x: at));
    }
}
