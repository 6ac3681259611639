// The in-play buttons, the preferred hand's layout in play, the power-ups and the HUD.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises a level scene end to end. Level builds two cameras, the gameplay buttons, the power-up
/// count labels and hidden overlay sprites, and Play opens HLevel_5 with that scene and steps one
/// frame. Each test seeds PlayerPrefs before Play, then taps objects and checks time scale,
/// positions, sprites, flags and saved counts. The tests cover pause, replay and the level menu;
/// spending double, magnet and destroy charges; the HUD filling bone slots; and the mirrored layout
/// chosen by PrefHand.
/// </summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// Re-evaluated on every access, so it finds whichever UISystem object exists at that moment.
    /// </summary>
    static Btn_Gameplay Buttons => GameObject.Find("UISystem").GetComponent<Btn_Gameplay>();

    /// <summary>A level scene's cameras, buttons, labels and flash, plus what extra adds.</summary>
    static void Level(Action extra = null)
    {
        // Main Camera1 starts active, while Main Camera2 has its camera and listener off; the
        // left-hand test expects the game to swap them.
        With<AudioListener>(MainCam(0, 0, "Main Camera1"));
        var cam2 = MainCam(0, 0, "Main Camera2");
        cam2.GetComponent<Camera>().enabled = false;
        With<AudioListener>(cam2).enabled = false;
        var buttons = With<Btn_Gameplay>(Obj("UISystem"));
        // Sprites the tests compare by reference: pause should show pauseOn, and double should
        // turn bones into goldenBone.
        buttons.pauseOn = new Sprite(); buttons.replayOn = new Sprite(); buttons.goldenBone = new Sprite();
        Obj("PowerUpcounter");
        // The pause menu waits at y 50; pausing should bring it to y 0, and play should return it.
        var menu = Obj("pauseMenu", 0, 50);
        Solid("play", 0, 52, parent: menu.transform);
        Solid("LevelsMenu", 3, 52, parent: menu.transform);
        string[] names = { "pause", "replay", "double", "magnet", "destroy" };
        // Places the five buttons 2 units apart on y -4, from x -6 for pause to x 2 for destroy.
        for (int i = 0; i < names.Length; i++) With<SpriteRenderer>(Solid(names[i], 2 * i - 6, -4));
        // Count labels the HUD test expects to show the destroy, magnet and double values from
        // PlayerPrefs.
        foreach (var label in new[] { "numDes", "numMag", "numDouble" }) With<TextMesh>(Obj(label));
        var flash = Obj("flash");
        With<SpriteRenderer>(flash).enabled = false;
        With<AudioSource>(flash);
        With<fadingOut>(flash);
        foreach (var name in new[] { "AdamSad", "Spout_sad", "frame" }) With<SpriteRenderer>(Obj(name)).enabled = false;
        // Runs after the shared objects exist, so a test can add bones, the HUD or a rePos to the
        // same scene.
        extra?.Invoke();
    }

    static void Play(Action extra = null)
    {
        Open("HLevel_5", () => Level(extra));
        // One frame lets start-up code run before anything is tapped.
        Host.Step();
    }

    [Fact]
    public void PauseResumeReplayAndLevelsMenu()
    {
        // A charge is available, so a false DoubleActivated later shows that a paused tap is
        // ignored, not that no charge was left.
        PlayerPrefs.SetInt("double", 1);
        Play();
        var pause = GameObject.Find("pause").GetComponent<SpriteRenderer>();
        // A fresh sprite goes in first, so Assert.Same proves the tap set pauseOn rather than it
        // already being there.
        var old = pause.sprite = new Sprite();
        Tap(GameObject.Find("pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, GameObject.Find("pauseMenu").transform.position.y);
        Assert.Same(Buttons.pauseOn, pause.sprite);
        Tap(GameObject.Find("double"));
        Assert.False(Lm.DoubleActivated);
        Tap(GameObject.Find("play"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(50, GameObject.Find("pauseMenu").transform.position.y);

        // A nonzero count that the replay must reset to 0.
        Lm.CurrBones = 2;
        Tap(GameObject.Find("replay"));
        // Straight after the tap, before the reload, the object is already detached from its
        // camera parent.
        Assert.Null(Lm.transform.parent);
        Host.Steps(15);
        Assert.True(Lm.LevelReplayed);
        Assert.Equal(0, Lm.CurrBones);
        // Unity's bool conversion: a pause menu exists again in the reloaded scene.
        Assert.True(GameObject.Find("pauseMenu"));

        Host.Step();
        Tap(GameObject.Find("pause"));
        Tap(GameObject.Find("LevelsMenu"));
        // Leaving from pause restores normal time at once; the level menu loads within the next 25
        // frames.
        Assert.Equal(1, Time.timeScale);
        Host.Steps(25);
        Assert.Equal("Level_Menu", Application.loadedLevelName);
        Assert.True(Lm);
    }

    [Fact]
    public void DoubleSpendsOneChargeAndGildsTheBones()
    {
        // Two charges, but the second tap must not spend another, so 1 remains.
        PlayerPrefs.SetInt("double", 2);
        // A bone tagged "bone" for the power-up to gild.
        Play(() => With<SpriteRenderer>(Obj("bone", 5, 2, "bone")));
        Tap(GameObject.Find("double"));
        Tap(GameObject.Find("double"));
        Assert.True(Lm.DoubleActivated);
        Assert.Equal(1, PlayerPrefs.GetInt("double"));
        Assert.Same(Buttons.goldenBone, GameObject.Find("bone").GetComponent<SpriteRenderer>().sprite);

        // With no charges left, the double button of the replayed level does nothing.
        PlayerPrefs.SetInt("double", 0);
        Lm.ReplayLevel();
        Host.Steps(2);
        Tap(GameObject.Find("double"));
        Assert.False(Lm.DoubleActivated);
    }

    [Fact]
    public void MagnetNeedsABubbleThenPullsBonesForThreeSeconds()
    {
        PlayerPrefs.SetInt("magnet", 2);
        Play();
        Tap(GameObject.Find("magnet"));
        // With no bubble in the scene, the tap spends nothing.
        Assert.Equal(2, PlayerPrefs.GetInt("magnet"));

        // A bubble tagged Bubble at x 10 with a disabled magnet range child; arming should enable
        // both its sprite and collider.
        var bubble = Solid("PIB", 10, 0, "Bubble");
        var range = Obj("magnetRange", 10, 0, parent: bubble.transform);
        With<CircleCollider2D>(range).enabled = false;
        With<SpriteRenderer>(range).enabled = false;
        With<magnetRange>(range);
        var bone = Solid("bone", 8, 0, "bone");
        Tap(GameObject.Find("magnet"));
        Assert.Equal(1, PlayerPrefs.GetInt("magnet"));
        Assert.True(Lm.MagnetActivated);
        Assert.True(range.GetComponent<SpriteRenderer>().enabled && range.GetComponent<CircleCollider2D>().enabled);
        // Calls the trigger handler directly with the bone's collider.
        range.SendMessage("OnTriggerEnter2D", bone.GetComponent<Collider2D>());
        Host.Steps(10);
        // After ten frames the bone has moved from x 8 to x 9, toward the bubble.
        Assert.Equal(9, bone.transform.position.x, 3);
        // By 152 frames in all the magnet has ended and its range is hidden again.
        Host.Steps(142);
        Assert.False(Lm.MagnetActivated);
        Assert.False(range.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void DestroyArmsOnlyWithAnEnemyAndRemovesTheTappedOne()
    {
        PlayerPrefs.SetInt("destroy", 1);
        Play(() => { With<destroyPowerup>(Obj("destroyer")); With<SpriteRenderer>(Obj("marker", 0, 0, "destroyRange")).enabled = false; });
        Tap(GameObject.Find("destroy"));
        Assert.Equal(1, PlayerPrefs.GetInt("destroy"));
        // With no enemy the tap spends nothing and the button keeps the tinted colour.
        Assert.Equal(new Color32(227, 200, 167, 255), Tint("destroy"));

        var enemy = Solid("rocket", 6, 2, "enemy");
        Tap(GameObject.Find("destroy"));
        Assert.Equal(0, PlayerPrefs.GetInt("destroy"));
        Assert.True(Lm.DestroyActivated && Lm.CanUseDestroy);
        Assert.Equal(Color.white, Tint("destroy"));
        // Touching the enemy shows the marker; lifting removes the enemy, clears both flags and
        // hides the marker.
        Host.Touch(enemy.transform.position);
        Host.Step();
        Assert.True(GameObject.Find("marker").GetComponent<SpriteRenderer>().enabled);
        Host.Lift();
        Host.Step();
        Assert.False(enemy);
        Assert.False(Lm.DestroyActivated || Lm.CanUseDestroy);
        Assert.False(GameObject.Find("marker").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void HudFillsOneBoneSlotAFrameAndShowsTheCounts()
    {
        // Double is never set, so its label should read 0.
        PlayerPrefs.SetInt("destroy", 3);
        PlayerPrefs.SetInt("magnet", 4);
        var full = new Sprite();
        Play(() =>
        {
            var hud = With<HUD>(Obj("HUD"));
            hud.collectedBone = full;
            hud.emptyBones = new[] { With<SpriteRenderer>(Obj("b1")).gameObject, With<SpriteRenderer>(Obj("b2")).gameObject, With<SpriteRenderer>(Obj("b3")).gameObject };
        });
        // With 2 bones, one frame fills b1 only; two more fill b2, while b3, past the count, stays
        // empty.
        Lm.CurrBones = 2;
        Host.Step();
        Assert.Same(full, GameObject.Find("b1").GetComponent<SpriteRenderer>().sprite);
        Assert.Null(GameObject.Find("b2").GetComponent<SpriteRenderer>().sprite);
        Host.Steps(2);
        Assert.Same(full, GameObject.Find("b2").GetComponent<SpriteRenderer>().sprite);
        Assert.Null(GameObject.Find("b3").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new[] { "3", "4", "0" }, new[] { Text("numDes"), Text("numMag"), Text("numDouble") });
    }

    [Fact]
    public void LeftHandSwitchesCameraAndMirrorsTheLayout()
    {
        // A rePos with x .1, xr .9, y .5 and z 10, read back below as the corner's world x.
        Play(() => { var r = With<rePos>(Obj("corner")); r.x = .1f; r.xr = .9f; r.y = .5f; r.z = 10; });
        // Right-hand defaults: negative z offsets, the object parented to Main Camera1 at its
        // origin, and the corner on the left.
        Assert.Equal(-5, GameObject.Find("UISystem").transform.position.z);
        Assert.Equal(-6, GameObject.Find("PowerUpcounter").transform.position.z);
        Assert.Same(GameObject.Find("Main Camera1").transform, Lm.transform.parent);
        Assert.Equal(Vector3.zero, Lm.transform.localPosition);
        Assert.Equal(-6.5641f, GameObject.Find("corner").transform.position.x, 3);

        // PrefHand is read only when the level loads, so the level is replayed to apply it.
        PlayerPrefs.SetInt("PrefHand", 1);
        Lm.ReplayLevel();
        Host.Steps(2);
        // Left hand: Camera2 becomes main, Camera1's listener is off, the menu and labels face 180
        // about y, the z offsets flip sign and the corner moves to the mirrored x.
        Assert.Same(GameObject.Find("Main Camera2").GetComponent<Camera>(), Camera.main);
        Assert.False(GameObject.Find("Main Camera1").GetComponent<AudioListener>().enabled);
        Assert.Equal(180, GameObject.Find("pauseMenu").transform.eulerAngles.y);
        Assert.Equal(180, GameObject.Find("numDes").transform.eulerAngles.y);
        Assert.Equal(5, GameObject.Find("UISystem").transform.position.z);
        Assert.Equal(6, GameObject.Find("PowerUpcounter").transform.position.z);
        Assert.Equal(6.5641f, GameObject.Find("corner").transform.position.x, 3);
    }
}
