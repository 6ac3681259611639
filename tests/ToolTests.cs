// The launcher, the tutorial hand and the touch tools that move the bubble.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the touch tools inside HLevel_1. Each test builds a small scene with one tool and its
/// hidden range or effect children, then touches, holds, moves or lifts fingers through Host and
/// checks which colliders, sprites, animators and sounds turn on and off. Several also feed a
/// bubble or puppy to a handler directly and check the velocity it receives. Range makes a fully
/// disabled child, On counts a collider and sprite that are both enabled as switched on, and
/// LiftUnseen ends a touch in a frame without a physics step.
/// </summary>
public class ToolTests : GameTest
{
    /// <summary>
    /// A child at x under the parent with collider, sprite and animator all off, the state tools
    /// are expected to return to when released.
    /// </summary>
    static GameObject Range(Transform parent, float x)
    {
        var range = Obj("range", x, 0, parent: parent);
        With<BoxCollider2D>(range).enabled = false;
        With<SpriteRenderer>(range).enabled = false;
        With<Animator>(range).enabled = false;
        return range;
    }

    /// <summary>The finger lifts in a frame with no physics step, so FixedUpdate never sees it end.</summary>
    static void LiftUnseen(int index = 0)
    {
        Host.Lift(index);
        // Only per-frame code can see the lift here; the following full step lets the tool settle
        // before the test checks it turned off.
        Host.Step(physics: false);
        Host.Step();
    }

    /// <summary>
    /// Both must be enabled; either one alone counts as off.
    /// </summary>
    static bool On(GameObject go) => go.GetComponent<BoxCollider2D>().enabled && go.GetComponent<SpriteRenderer>().enabled;

    static void Hint()
    {
        MainCam();
        With<HandTip>(With<SpriteRenderer>(Obj("Hand")).gameObject);
        foreach (var name in new[] { "Hint2", "Bubble Silhoutte", "Fan Silhoutte", "Blades Silhouette" }) With<Animator>(Obj(name)).enabled = false;
        Obj("Hint1");
        // Launcher at (-6, -2) with initial velocity (2, 1).
        var launcher = With<PIB_BubGenrator>(Solid("Pref_PIBLauncher", -6, -2));
        launcher.PIBPrefab = Prefab("PIB", "Bubble");
        launcher.initHorizontalVel = 2;
        launcher.initVerticalVel = 1;
        // A second touch target that does not advance the hint.
        With<Nav_SoapGun>(With<AudioSource>(Solid("Bubble Generator", 5)).gameObject).bubblePrefab = Prefab("bubble");
    }

    [Fact]
    public void LauncherSendsThePuppyOnceAndTheHandMovesToTheNextHint()
    {
        Open("HLevel_1", Hint);
        var launcher = GameObject.Find("Pref_PIBLauncher");
        Tap(launcher);
        Tap(launcher);
        // Two taps still give one bubble: the launcher fires only once.
        Assert.True(launcher.GetComponent<PIB_BubGenrator>().isGenerated);
        var pib = Assert.Single(GameObject.FindGameObjectsWithTag("Bubble"));
        // The bubble starts 1 right and .5 up from the launcher, with the launcher's velocity.
        Assert.Equal(new Vector3(-5, -1.5f, 0), pib.transform.position);
        Assert.Equal(new Vector2(2, 1), pib.GetComponent<Rigidbody2D>().velocity);
        Assert.Null(GameObject.Find("Hint1"));
        // 50 frames later the hand has moved to the next hint and Hint2 animates.
        Host.Steps(50);
        Assert.Equal(new Vector3(-5.5f, -2.3f, 1), GameObject.Find("Hand").transform.position);
        Assert.True(GameObject.Find("Hint2").GetComponent<Animator>().enabled);

        // In a fresh scene, touching the generator instead fades the hand and leaves Hint1 in
        // place.
        Host.Reset();
        Open("HLevel_1", Hint);
        Host.Touch(GameObject.Find("Bubble Generator").transform.position);
        Host.Steps(20);
        Assert.True(GameObject.Find("Hand").GetComponent<SpriteRenderer>().color.a < 1);
        Assert.True(GameObject.Find("Hint1"));
    }

    static void Fan(bool isCooker)
    {
        MainCam();
        var fan = Solid("fan");
        With<AudioSource>(fan);
        Obj("slide", parent: fan.transform);
        Obj("body", parent: fan.transform);
        With<Nav_AirRange>(Range(fan.transform, 3));
        With<Nav_FanTouch>(fan).isCooker = isCooker;
    }

    [Fact]
    public void FanBlowsWhileHeldFollowsItsFingerAndGivesOneGust()
    {
        Open("HLevel_1", () => Fan(false));
        var fan = GameObject.Find("fan");
        var range = GameObject.Find("range");
        // Finger 0 touches away from the fan, so the fan must track a later finger.
        Host.Touch(new Vector3(-6, 0, 0));
        Host.Step();
        // Two frames of holding switch the range on and animated, start the sound and turn the
        // slide 30 degrees.
        Host.Touch(fan.transform.position);
        Host.Steps(2);
        Assert.True(On(range) && range.GetComponent<Animator>().enabled);
        Assert.True(fan.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(30, GameObject.Find("slide").transform.eulerAngles.z);
        // Lifting the off-fan finger keeps the fan blowing, and the slide goes on turning to 60.
        Host.Lift(0);
        Host.Steps(2);
        Assert.True(On(range));
        Assert.Equal(60, GameObject.Find("slide").transform.eulerAngles.z);
        // This lift turns the range and the sound off.
        Host.Lift(0);
        Host.Step();
        Assert.False(range.GetComponent<BoxCollider2D>().enabled || fan.GetComponent<AudioSource>().isPlaying);
        Host.Touch(new Vector3(-6, 0, 0));
        Host.Touch(fan.transform.position);
        Host.Step();
        // Lifting the fan's finger unseen by physics still turns the range off.
        LiftUnseen(1);
        Assert.False(range.GetComponent<BoxCollider2D>().enabled);

        var air = range.GetComponent<Nav_AirRange>();
        // With vRight 2, vUp 1 and Direction -1, a bubble moving (1, 1) leaves at (-1, 0).
        air.vRight = 2; air.vUp = 1; air.Direction = -1;
        range.GetComponent<BoxCollider2D>().enabled = true;
        var bubble = With<Rigidbody2D>(Solid("PIB", 9, 0, "Bubble"));
        bubble.velocity = new Vector2(1, 1);
        range.SendMessage("OnTriggerEnter2D", bubble.GetComponent<Collider2D>());
        Assert.Equal(new Vector2(-1, 0), bubble.velocity);
        // The range switches off after this one gust.
        Assert.False(range.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void CookerFanHasNoBlade()
    {
        Open("HLevel_1", () => Fan(true));
        Host.Touch(Vector3.zero);
        Host.Steps(2);
        Assert.True(On(GameObject.Find("range")));
        // Cooker mode turns the range on but never turns the slide.
        Assert.Equal(0, GameObject.Find("slide").transform.eulerAngles.z);
    }

    [Fact]
    public void ReversibleFanBlowsAndASwipeTurnsItRound()
    {
        Open("HLevel_1", () =>
        {
            MainCam();
            With<Lean.LeanTouch>(Obj("LeanTouch"));
            var fan = Solid("rotFan");
            // A 3D collider alongside LeanTouch for the rotating fan.
            With<BoxCollider>(fan);
            With<AudioSource>(fan);
            Obj("slide", parent: fan.transform);
            // press starts at local z .5; each turn flips the sign of this value.
            Obj("press", parent: fan.transform).transform.localPosition = new Vector3(0, 0, .5f);
            With<Nav_AirRange>(Range(fan.transform, 3)).vRight = 2;
            With<Nav_RotFanTouch>(fan);
        });
        var fan = GameObject.Find("rotFan");
        Host.Touch(fan.transform.position);
        Host.Steps(2);
        Assert.True(On(GameObject.Find("range")));
        Assert.Equal(30, GameObject.Find("slide").transform.eulerAngles.z);
        LiftUnseen();
        // The range is off after an unseen lift.
        Assert.False(On(GameObject.Find("range")));
        // Presses the fan, drags the finger to (0, 3, 0) and lifts it.
        void Swipe()
        {
            Host.Touch(fan.transform.position);
            Host.Step();
            Host.MoveTouch(0, new Vector3(0, 3, 0));
            Host.Step();
            Host.Lift();
        }
        void Turned(float angle, float z, float vRight)
        {
            Assert.Equal(angle, fan.transform.eulerAngles.y);
            Assert.Equal(z, GameObject.Find("press").transform.localPosition.z);
            Assert.Equal(vRight, GameObject.Find("range").GetComponent<Nav_AirRange>().vRight);
        }
        // Each swipe with 60 frames to finish turns the fan 180 about y and flips press z and the
        // range's vRight.
        foreach (var (angle, z, vRight) in new[] { (180f, -.5f, -2f), (0f, .5f, 2f) })
        {
            Swipe();
            Host.Steps(60);
            Turned(angle, z, vRight);
        }
        // Two swipes one frame apart, given 120 frames, leave the fan at 0 with vRight 2.
        Swipe();
        Host.Step();
        Swipe();
        Host.Steps(120);
        Turned(0, .5f, 2);
    }

    /// <summary>
    /// The hood and vacuum tests expect the first source while running and the second on switching
    /// off.
    /// </summary>
    static GameObject TwoSoundTool(string name)
    {
        var tool = Solid(name);
        With<SpriteRenderer>(tool);
        With<AudioSource>(tool);
        With<AudioSource>(tool);
        return tool;
    }

    [Fact]
    public void HoodRunsWhileHeldAndSoundsOff()
    {
        Sprite on = new Sprite(), off = new Sprite();
        Open("HLevel_1", () =>
        {
            MainCam();
            var hood = With<Nav_Hood>(TwoSoundTool("hood"));
            hood.On = on; hood.Off = off;
            With<BoxCollider2D>(Obj("hoodRange", 3)).enabled = false;
            With<Animator>(With<SpriteRenderer>(Obj("hoodEffect")).gameObject);
            Obj("hoodWings");
        });
        var sounds = GameObject.Find("hood").GetComponents<AudioSource>();
        Host.Touch(Vector3.zero);
        // Holding shows the on sprite, enables the range and effect, turns the wings 30 degrees
        // and plays the first sound.
        Host.Steps(2);
        Assert.Same(on, GameObject.Find("hood").GetComponent<SpriteRenderer>().sprite);
        Assert.True(GameObject.Find("hoodRange").GetComponent<BoxCollider2D>().enabled && GameObject.Find("hoodEffect").GetComponent<Animator>().enabled);
        Assert.Equal(30, GameObject.Find("hoodWings").transform.eulerAngles.z);
        Assert.True(sounds[0].isPlaying);
        // Lifting shows the off sprite, stops the first sound, plays the second and disables the
        // range.
        Host.Lift();
        Host.Step();
        Assert.Same(off, GameObject.Find("hood").GetComponent<SpriteRenderer>().sprite);
        Assert.False(GameObject.Find("hoodRange").GetComponent<BoxCollider2D>().enabled || sounds[0].isPlaying);
        Assert.True(sounds[1].isPlaying);
        Host.Touch(Vector3.zero);
        Host.Step();
        // An unseen lift still disables the range.
        LiftUnseen();
        Assert.False(GameObject.Find("hoodRange").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void VacuumRunsWhileHeld()
    {
        Open("HLevel_1", () =>
        {
            MainCam();
            var vac = TwoSoundTool("vac");
            With<Animator>(With<SpriteRenderer>(Obj("effect", parent: vac.transform)).gameObject).enabled = false;
            Obj("body", parent: vac.transform);
            With<BoxCollider2D>(Obj("vacRange", 3, parent: vac.transform)).enabled = false;
            With<Nav_VacTouch>(vac).On = new Sprite();
        });
        var vac = GameObject.Find("vac");
        Host.Touch(Vector3.zero);
        Host.Steps(2);
        // Holding enables the range and effect and shows the On sprite.
        Assert.True(GameObject.Find("vacRange").GetComponent<BoxCollider2D>().enabled && GameObject.Find("effect").GetComponent<Animator>().enabled);
        Assert.Same(vac.GetComponent<Nav_VacTouch>().On, vac.GetComponent<SpriteRenderer>().sprite);
        Host.Lift();
        Host.Step();
        // Lifting turns off the range and hides the effect, and the second sound plays.
        Assert.False(GameObject.Find("vacRange").GetComponent<BoxCollider2D>().enabled || GameObject.Find("effect").GetComponent<SpriteRenderer>().enabled);
        Assert.True(vac.GetComponents<AudioSource>()[1].isPlaying);
        Host.Touch(Vector3.zero);
        Host.Step();
        // An unseen lift still disables the range.
        LiftUnseen();
        Assert.False(GameObject.Find("vacRange").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void SoapGunShootsEveryThirdOfASecondWhileHeld()
    {
        Open("HLevel_1", () =>
        {
            MainCam();
            // A second gun at x 6 is turned 180 about y to check firing to the left.
            foreach (var (name, x, turn) in new[] { ("gun", 0f, 0f), ("turned", 6f, 180f) })
            {
                var gun = With<Nav_SoapGun>(With<AudioSource>(Solid(name, x)).gameObject);
                gun.transform.Rotate(0, turn, 0);
                gun.bubblePrefab = Prefab("bubble", "Bubble");
                // Min and max pinned to one value, so bubble velocity is the same on every run.
                gun.rndXMin = gun.rndXMax = .2f;
                gun.rndYMin = gun.rndYMax = .3f;
            }
        });
        Host.Touch(Vector3.zero);
        Host.Step();
        var first = Assert.Single(GameObject.FindGameObjectsWithTag("Bubble"));
        // The first frame of holding fires one bubble at (.5, 0, 0) with velocity (2.7, 1.8).
        Assert.Equal(new Vector3(.5f, 0, 0), first.transform.position);
        Assert.Equal(new Vector2(2.7f, 1.8f), first.GetComponent<Rigidbody2D>().velocity);
        Assert.True(GameObject.Find("gun").GetComponent<AudioSource>().isPlaying);
        // 16 more frames of holding fire a second bubble.
        Host.Steps(16);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bubble").Length);
        Host.Lift();
        // 260 frames after the lift, the first bubble has been removed.
        Host.Steps(260);
        Assert.False(first);

        Host.Touch(new Vector3(6, 0, 0));
        Host.Step();
        var back = Assert.Single(GameObject.FindGameObjectsWithTag("Bubble"));
        // The turned gun places its bubble to its left and fires it with negative x velocity.
        Assert.Equal(5.5f, back.transform.position.x);
        Assert.Equal(-2.3f, back.GetComponent<Rigidbody2D>().velocity.x, 4);
        LiftUnseen();
        // An unseen lift still stops the gun's sound.
        Assert.False(GameObject.Find("turned").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SpongeGrowsSoapToItsLimitFadesItAndTheSoapPushes()
    {
        Open("HLevel_1", () =>
        {
            MainCam();
            With<Nav_Sponge>(Solid("sponge")).limit = 1;
            var soap = Obj("spongeSoap", 3);
            // Starts at x scale .4, the size it returns to once fully off.
            soap.transform.localScale = new Vector3(.4f, 1, 1);
            With<BoxCollider2D>(soap).enabled = false;
            With<SpriteRenderer>(soap).enabled = false;
            var push = With<Nav_SoapMove>(soap);
            push.vRight = 1; push.Direction = 1;
        });
        var soap = GameObject.Find("spongeSoap");
        Host.Touch(Vector3.zero);
        Host.Step();
        Assert.True(On(soap));
        // One frame of holding turns the soap on and grows it to .43.
        Assert.Equal(.43f, soap.transform.localScale.x, 4);
        Host.Steps(40);
        // 40 more frames later the x scale reads 1.03 with the limit set to 1.
        Assert.Equal(1.03f, soap.transform.localScale.x, 4);
        Host.Lift();
        // 205 frames after the lift, the soap is fading.
        Host.Steps(205);
        Assert.True(soap.GetComponent<SpriteRenderer>().color.a < 1);
        // Touching again restores full opacity while the soap is on.
        Host.Touch(Vector3.zero);
        Host.Steps(30);
        Assert.True(On(soap) && soap.GetComponent<SpriteRenderer>().color.a == 1);
        LiftUnseen();
        // 235 frames after an unseen lift, the soap is off and back to scale .4.
        Host.Steps(235);
        Assert.False(soap.GetComponent<BoxCollider2D>().enabled || soap.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(.4f, soap.transform.localScale.x);

        var bubble = With<Rigidbody2D>(Obj("PIB", 9, 0, "Bubble"));
        // Enter, then three frames later exit, leave the bubble at (3, 0) with vRight 1 and
        // Direction 1.
        soap.SendMessage("OnCollisionEnter2D", new Collision2D(bubble.gameObject));
        Host.Steps(3);
        soap.SendMessage("OnCollisionExit2D", new Collision2D(bubble.gameObject));
        Host.Steps(3);
        Assert.Equal(new Vector2(3, 0), bubble.velocity);
    }

    [Fact]
    public void SteamShowsWhileTheMouseIsHeldOverTheCooker()
    {
        Open("HLevel_1", () =>
        {
            MainCam();
            With<Nav_CookerSteam>(Solid("cooker"));
            // Steam at y 4 above the cooker, with collider, sprite and animator.
            With<Animator>(With<SpriteRenderer>(With<BoxCollider2D>(Obj("cookerSteam", 0, 4)).gameObject).gameObject);
        });
        var steam = GameObject.Find("cookerSteam");
        // This uses the mouse, not touch: pressing shows and animates the steam, and releasing
        // hides it.
        Host.Press(Vector3.zero);
        Host.Step();
        Assert.True(On(steam) && steam.GetComponent<Animator>().enabled);
        Host.Release();
        Host.Step();
        Assert.False(steam.GetComponent<SpriteRenderer>().enabled);
        Host.Press(Vector3.zero);
        Host.Step();
        // Moving the held mouse off the cooker disables the steam's collider and animator.
        Host.Hover(new Vector3(-6, 0, 0));
        Host.Step();
        Assert.False(steam.GetComponent<BoxCollider2D>().enabled || steam.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void BubbleStreamCarriesBubblesAndIsRemovedByATapOrAHit()
    {
        Open("HLevel_1", () =>
        {
            MainCam();
            // Two streams at x 0 and x 4, each with a rigidbody.
            foreach (var x in new[] { 0f, 4f }) With<Nav_BubblesTrigger>(With<Rigidbody2D>(Solid("stream" + x, x)).gameObject);
        });
        var stream = GameObject.Find("stream0");
        stream.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 2);
        var bubble = With<Rigidbody2D>(Obj("PIB", 9, 0, "Bubble"));
        With<BoxCollider2D>(bubble.gameObject);
        // A bubble entering takes the stream's own velocity, (1, 2).
        stream.SendMessage("OnTriggerEnter2D", bubble.GetComponent<Collider2D>());
        Assert.Equal(new Vector2(1, 2), bubble.velocity);
        Tap(stream);
        Assert.False(stream);
        // A collider tagged Adam entering removes the other stream.
        GameObject.Find("stream4").SendMessage("OnTriggerEnter2D", With<BoxCollider2D>(Obj("Adam", 9, 5, "Adam")));
        Assert.Null(GameObject.Find("stream4"));
    }

    [Fact]
    public void ExtraBubbleCatchesThePuppyOrPopsOnAnObstacle()
    {
        Open("HLevel_1", () =>
        {
            MainCam();
            var extra = With<ExtraBubble>(Solid("extra"));
            extra.EmptyBubblePrefab = Prefab("empty");
            extra.EmptyBubblePrefab.AddComponent<EmptyBubbleCollision>().pibPrefab = Prefab("PIB", "Bubble");
            extra.initHorizontalVel = 1;
            extra.initVerticalVel = 2;
        });
        // The empty bubble starts at (1, .5, 0) with the initial velocity (1, 2).
        Tap(GameObject.Find("extra"));
        var empty = GameObject.Find("empty");
        Assert.Equal(new Vector3(1, .5f, 0), empty.transform.position);
        Assert.Equal(new Vector2(1, 2), empty.GetComponent<Rigidbody2D>().velocity);
        var puppy = With<Rigidbody2D>(Obj("Puppy", 5, 1, "Puppy"));
        puppy.velocity = new Vector2(3, -1);
        // A puppy at (5, 1) moving (3, -1) is caught: both are removed, and a PIB appears at the
        // puppy's position with velocity (4, 2).
        empty.SendMessage("OnTriggerEnter2D", With<BoxCollider2D>(puppy.gameObject));
        Assert.False(puppy || empty);
        var pib = GameObject.Find("PIB");
        Assert.Equal(new Vector3(5, 1, 0), pib.transform.position);
        Assert.Equal(new Vector2(4, 2), pib.GetComponent<Rigidbody2D>().velocity);

        Tap(GameObject.Find("extra"));
        // An object tagged HObject pops a second empty bubble.
        GameObject.Find("empty").SendMessage("OnTriggerEnter2D", With<BoxCollider2D>(Obj("wall", 9, 5, "HObject")));
        Assert.Null(GameObject.Find("empty"));
    }
}
