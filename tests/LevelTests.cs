// The level's objects, the camera, screen fit, and winning and losing a level.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds objects in HLevel_5 through Play, advances frames through Host, then checks the
/// scene, Lm or the saved preferences.
/// </summary>
public class LevelTests : GameTest
{
    static void Play(Action build)
    {
        Open("HLevel_5", () => { MainCam(); build(); });
        Host.Step();
    }

    /// <summary>
    /// Gives a collider on a new object named and tagged alike at (20, 20), away from the objects
    /// built near the origin, to pass as the other body in the trigger and collision messages
    /// below.
    /// </summary>
    static Collider2D Tagged(string tag) => With<BoxCollider2D>(Obj(tag, 20, 20, tag));

    [Fact]
    public void BonesCountForBubbleOrPuppyAndTimedOnesGo()
    {
        var clip = new AudioClip { length = 1 };
        Play(() =>
        {
            With<EatBone>(Solid("bone", 2, 1)).GetComponent<AudioSource>().clip = clip;
            With<TimedBone>(Solid("timed", 4)).timeInterval = 1;
            With<TimedBone>(Solid("late", 6)).timeInterval = 1;
        });
        // The bone's sound is expected as an object named One shot audio, carrying this clip and
        // standing at the bone's (2, 1).
        GameObject.Find("bone").SendMessage("OnTriggerEnter2D", Tagged("Puppy"));
        var sound = GameObject.Find("One shot audio");
        Assert.Same(clip, sound.GetComponent<AudioSource>().clip);
        Assert.Equal(new Vector3(2, 1, 0), sound.transform.position);
        // After both Puppy contacts the count stands at 1; the Bubble contact on timed makes it 2,
        // and afterwards neither bone nor timed remains.
        GameObject.Find("timed").SendMessage("OnTriggerEnter2D", Tagged("Puppy"));
        Assert.Equal(1, Lm.CurrBones);
        GameObject.Find("timed").SendMessage("OnTriggerEnter2D", Tagged("Bubble"));
        Assert.Equal(2, Lm.CurrBones);
        Assert.Null(GameObject.Find("bone") ?? GameObject.Find("timed"));
        // late is never touched and must vanish on its own within 52 frames.
        Host.Steps(52);
        Assert.Null(GameObject.Find("late"));
    }

    [Fact]
    public void CatPacesTurnsAndLeapsFromABubble()
    {
        Play(() => { var c = With<cat>(With<Animator>(With<SpriteRenderer>(With<Rigidbody2D>(Obj("cat")).gameObject).gameObject).gameObject); c.vUp = 3; c.vRight = 1; c.jumping = new Sprite(); });
        var cat = GameObject.Find("cat");
        // With vRight 1 the cat is at x 0.33 after ten frames; a hundred frames later it faces
        // left, with scale x of -1, and is below 3.3.
        Host.Steps(10);
        Assert.Equal(.33f, cat.transform.position.x, 4);
        Host.Steps(100);
        Assert.Equal(-1, cat.transform.localScale.x);
        Assert.True(cat.transform.position.x < 3.3f);
        // A Bubble launches it at (vRight, vUp) = (1, 3), shows the jumping sprite and stops the
        // Animator until it leaves the bubble.
        cat.SendMessage("OnTriggerEnter2D", Tagged("Bubble"));
        Assert.Equal(new Vector2(1, 3), cat.GetComponent<Rigidbody2D>().velocity);
        Assert.Same(cat.GetComponent<cat>().jumping, cat.GetComponent<SpriteRenderer>().sprite);
        Assert.False(cat.GetComponent<Animator>().enabled);
        cat.SendMessage("OnTriggerExit2D", Tagged("Bubble"));
        Assert.True(cat.GetComponent<Animator>().enabled);
        Time.timeScale = .5f;
        float x = cat.transform.position.x;
        Host.Steps(5);
        Assert.Equal(x, cat.transform.position.x);
    }

    [Fact]
    public void PogoJumpsOffAnObstacle()
    {
        Play(() => { var p = With<pogoJump>(With<Animator>(With<Rigidbody2D>(Obj("pogo")).gameObject).gameObject); p.speed = 1; p.jumpDuration = .1f; });
        var pogo = GameObject.Find("pogo");
        // Turned off so the HObject collision is seen to turn it back on; the body then rises at
        // 6, and fifteen frames later, past jumpDuration 0.1, the Animator is off again.
        pogo.GetComponent<Animator>().enabled = false;
        pogo.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("floor", 0, -1, "HObject")));
        Assert.True(pogo.GetComponent<Animator>().enabled);
        Host.Steps(10);
        Assert.Equal(6, pogo.GetComponent<Rigidbody2D>().velocity.y);
        Host.Steps(15);
        Assert.False(pogo.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void RocketsFireOnTheirTimerAndExplodeOnObstacles()
    {
        Play(() =>
        {
            var launcher = With<RocketLauncher>(Obj("launcher", 3, 2));
            launcher.bullet = Prefab("missile");
            launcher.bullet.AddComponent<rocketExplode>().explodeEffect = Host.Prefab("boom");
            // Fires every launchingTime of 2 at an upward speed of 3; each missile lasts
            // destructionTime 1 and leaves boom where it hits an obstacle.
            launcher.launchingTime = 2; launcher.initVerVelocity = 3; launcher.destructionTime = 1;
        });
        Host.Steps(48);
        Assert.Null(GameObject.Find("missile"));
        Host.Steps(3);
        var missile = GameObject.Find("missile");
        // The first missile, due between frames 48 and 51, starts at (2, 3), one unit left of and
        // above the launcher, tilted 20 degrees about z.
        Assert.Equal(new Vector3(2, 3, 0), missile.transform.position);
        Assert.Equal(20, missile.transform.eulerAngles.z);
        Assert.Equal(new Vector2(0, 3), missile.GetComponent<Rigidbody2D>().velocity);
        missile.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("wall", 0, 0, "HObject")));
        Assert.Equal(new Vector3(2, 3, 0), GameObject.Find("boom").transform.position);
        Host.Steps(50);
        // An engine object converts to false once destroyed: the missile is gone 50 frames later,
        // and 50 more bring the next one.
        Assert.False(missile);
        Host.Steps(50);
        Assert.True(GameObject.Find("missile"));
    }

    [Fact]
    public void FlameGoesOnAndOff()
    {
        Play(() => { var f = With<Flame>(With<SpriteRenderer>(Solid("flame")).gameObject); f.onTimer = .5f; f.offTimer = .3f; });
        var flame = GameObject.Find("flame");
        Assert.True(flame.GetComponent<SpriteRenderer>().enabled);
        // Visible at first; 26 frames in, past onTimer 0.5, sprite and collider are both off, and
        // 16 more, past offTimer 0.3, bring the collider back.
        Host.Steps(26);
        Assert.False(flame.GetComponent<SpriteRenderer>().enabled || flame.GetComponent<BoxCollider2D>().enabled);
        Host.Steps(16);
        Assert.True(flame.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void CameraFollowsPansAndStopsPanningOnceABubbleAppears()
    {
        Play(() => { Camera.main.transform.position = new Vector3(10, 0, -10); With<Cam>(Camera.main.gameObject); Obj("Puppy", 4, 0, "Puppy"); });
        var cam = Camera.main.transform;
        // Starting at x 10 and following the Puppy at x 4, the camera is strictly between them
        // after 20 frames.
        Host.Steps(20);
        Assert.InRange(cam.position.x, 4.1f, 9.9f);
        UnityEngine.Object.Destroy(GameObject.Find("Puppy"));
        Lm.LevelReplayed = true;
        Host.Step();
        Assert.Equal(0, cam.position.x);
        Host.Touch(Vector3.zero);
        Host.Step();
        // Dragging 3 units left moves the view right and clears LevelReplayed.
        Host.MoveTouch(0, new Vector3(-3, 0, 0));
        Host.Step();
        Assert.False(Lm.LevelReplayed);
        Assert.InRange(cam.position.x, .5f, 10);
        Host.Lift();
        Obj("PIB", 8, 0, "Bubble");
        // An object tagged Bubble at x 8 draws the camera to it, and after that a drag no longer
        // pans.
        Host.Steps(600);
        Assert.InRange(cam.position.x, 7.9f, 8.1f);
        Host.Touch(new Vector3(9, 0, 0));
        Host.Step();
        Host.MoveTouch(0, new Vector3(0, 0, 0));
        Host.Step();
        Assert.InRange(cam.position.x, 7.9f, 8.1f);
    }

    [Fact]
    public void ScreenFitBoxesTheViewAndRescalesTheGui()
    {
        Host.SetScreen(1000, 800);
        Play(() => With<ControlCameraAspectRatio>(Camera.main.gameObject));
        // The expected values fit a target shape of 1280:780, about 1.641, the screen's default
        // size: on 1000 by 800, shape 1.25, the view is letterboxed to a height of 1.25 / 1.641 =
        // 0.7617 at y (1 - 0.7617) / 2 = 0.1191.
        Assert.Equal(.1191f, Camera.main.rect.y, 3);
        Assert.Equal(.7617f, Camera.main.rect.height, 3);
        Host.Reset();
        Host.SetScreen(2000, 800);
        Play(() => { With<ControlCameraAspectRatio>(Camera.main.gameObject); With<GUIPreserve>(Obj("gui")); });
        // On 2000 by 800, shape 2.5, the view is pillarboxed to a width of 1.641 / 2.5 = 0.6564 at
        // x (1 - 0.6564) / 2 = 0.1718, and GUIPreserve shrinks and shifts the gui object.
        Assert.Equal(.6564f, Camera.main.rect.width, 3);
        Assert.Equal(.1718f, Camera.main.rect.x, 3);
        Assert.Equal(.5333f, GameObject.Find("gui").transform.localScale.x, 3);
        Assert.Equal(-.2333f, GameObject.Find("gui").transform.position.x, 3);
    }

    [Fact]
    public void ItemSpringsBackToItsPlace()
    {
        Play(() => { var item = With<ItemsAnim>(Obj("item", 2, 3)); item.FromPos = new Vector3(0, -10, 0); item.time = 1; });
        var item = GameObject.Find("item").transform;
        Assert.True(item.position.y < 0);
        Host.Steps(55);
        // Starting below y 0 from FromPos, the item springs back and is exactly at (2, 3) after 55
        // frames.
        Assert.Equal(new Vector3(2, 3, 0), item.position);
    }

    [Fact]
    public void ReachingTheBoyUnlocksTheNextLevelAndOpensTheResults()
    {
        Play(() =>
        {
            var boy = With<SpriteRenderer>(Solid("boy", 3)).gameObject;
            boy.transform.localScale = new Vector3(2.5f, 2.5f, 1);
            With<BoyCollider>(boy).Celebrate = Host.Prefab("Celebrate");
        });
        Lm.CurrBones = 2;
        var bubble = Tagged("Bubble");
        GameObject.Find("boy").SendMessage("OnTriggerEnter2D", bubble);
        Assert.False(bubble);
        // The Bubble is destroyed, Celebrate shows at x 3.9, the boy hides, the level counts as
        // completed, HLevel_6 unlocks and two bones are saved for HLevel_5.
        Assert.Equal(3.9f, GameObject.Find("Celebrate").transform.position.x);
        Assert.False(GameObject.Find("boy").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Lm.LevelCompleted && Lm.GetUnlockedLevel("HLevel_6_Unlocked"));
        Assert.Equal(2, Lm.GetCollectedBones("HLevel_5"));
        Host.Steps(140);
        // The results scene, Transition_Menu, loads between 140 and 160 frames later, with
        // ActiveLevel still naming the level just won.
        Assert.Equal("HLevel_5", Application.loadedLevelName);
        Host.Steps(20);
        Assert.Equal("Transition_Menu", Application.loadedLevelName);
        Assert.Equal("HLevel_5", Lm.ActiveLevel);
    }

    [Fact]
    public void ThePuppyOnTheGroundShowsTheSadCharacterThenReplays()
    {
        Play(() =>
        {
            With<Puppy>(Obj("Puppy"));
            var flash = Obj("flash");
            With<SpriteRenderer>(flash).enabled = false;
            With<AudioSource>(flash);
            With<fadingOut>(flash);
            foreach (var name in new[] { "AdamSad", "Spout_sad", "frame" }) With<SpriteRenderer>(Obj(name)).enabled = false;
        });
        Host.Step();
        Lm.transform.parent = Camera.main.transform;
        // Ground contact removes the Puppy, shows Spout_sad and frame but not AdamSad, and plays
        // the flash's sound; 76 frames later Spout_sad is hidden and the flash is shown.
        GameObject.Find("Puppy").SendMessage("OnTriggerEnter2D", Tagged("ground"));
        Assert.Null(GameObject.Find("Puppy"));
        Assert.True(GameObject.Find("Spout_sad").GetComponent<SpriteRenderer>().enabled && GameObject.Find("frame").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GameObject.Find("AdamSad").GetComponent<SpriteRenderer>().enabled);
        Assert.True(GameObject.Find("flash").GetComponent<AudioSource>().isPlaying);
        Host.Steps(76);
        Assert.False(GameObject.Find("Spout_sad").GetComponent<SpriteRenderer>().enabled);
        Assert.True(GameObject.Find("flash").GetComponent<SpriteRenderer>().enabled);
        Host.Steps(11);
        // Eleven more frames replay the level: the manager survives with LevelReplayed set, and a
        // new Puppy exists.
        Assert.True(Lm && Lm.LevelReplayed);
        Assert.True(GameObject.Find("Puppy"));
    }
}
