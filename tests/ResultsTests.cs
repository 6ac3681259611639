// The results screen, the recorded celebration and the adverts.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the Transition_Menu results screen. Results builds a camera carrying the menu, video and
/// sound components, plus score labels and the result buttons. Win plays a given level, fixes the
/// bone count and a level time of 10, then loads the results. Tests check saved best scores and
/// coins, the counting-up labels, the recorded celebration, where each button leads, and when an
/// advert is shown.
/// </summary>
public class ResultsTests : GameTest
{
    static void Results()
    {
        var cam = MainCam();
        With<AudioListener>(cam);
        With<GUILayer>(cam);
        for (int i = 0; i < 3; i++) With<AudioSource>(cam);
        // The prefab is tagged "bone" so the bones the screen spawns can be counted by tag.
        With<GC_TransitionMenu>(cam).bonePrefab = Host.Prefab("bone");
        cam.GetComponent<GC_TransitionMenu>().bonePrefab.tag = "bone";
        With<showVideo>(cam);
        foreach (var label in new[] { "GUI Points", "GUI TimeFactor", "GUI Bonus", "coinsTotal" }) With<TextMesh>(Obj(label));
        // Prefilled with "Level " so the test can see the level number appended.
        With<TextMesh>(Obj("GUI Level Name")).text = "Level ";
        With<Animator>(With<SpriteRenderer>(Solid("mic", 44, 3)).gameObject);
        string[] buttons = { "recHint", "next", "replay", "LevelsMenu", "store", "Post", "playRec" };
        // Seven buttons 2 units apart on y -3, from x -6 to x 6.
        for (int i = 0; i < buttons.Length; i++) Solid(buttons[i], 2 * i - 6, -3);
        foreach (var name in new[] { "GUI Rec1", "GUI Rec2", "puppyHand" }) Obj(name);
    }

    static void Win(int level, int bones)
    {
        Host.Build(Manager);
        Host.Scene("Transition_Menu", Results);
        Lm.ActiveLevel = "HLevel_" + level;
        Host.Steps(25);
        // Confirms 25 frames of play give .5, before the time is overwritten with 10 so scores do
        // not depend on frame timing.
        Assert.Equal(.5f, Lm.LevelTime, 3);
        Lm.CurrBones = bones;
        Lm.LevelTime = 10;
        Lm.UnlockNextLevel(Lm.ActiveLevel);
        Host.Load("Transition_Menu");
        Host.Step();
    }

    [Fact]
    public void ResultsScoreKeepTheBestPayCoinsAndCountUp()
    {
        // The results screen overwrites this key with the best score, 4500 here.
        PlayerPrefs.SetInt("HLevel_5_Unlocked", 1);
        Win(5, 3);
        Assert.Equal("Level 5", Text("GUI Level Name"));
        Assert.Equal(4500, PlayerPrefs.GetInt("HLevel_5_Unlocked"));
        Assert.Equal(10 + 44, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(44.2f, Camera.main.transform.position.x);
        Host.Steps(50);
        // No bones have appeared yet after 50 frames.
        Assert.Null(GameObject.Find("bone"));
        Click(GameObject.Find("recHint"));
        Assert.True(Camera.main.GetComponent<GUILayer>().enabled);
        // By 210 frames later three bones, one per bone won, are shown and the labels hold their
        // final values.
        Host.Steps(210);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("bone").Length);
        Assert.Equal(new[] { "4500", "+1500", "54" }, new[] { Text("GUI Points"), Text("GUI Bonus"), Text("coinsTotal") });

        // Double active raises the stored best to 7500 and adds 30 coins, from 54 to 84.
        Lm.DoubleActivated = true;
        Host.Load("Transition_Menu");
        Host.Step();
        Assert.Equal(7500, PlayerPrefs.GetInt("HLevel_5_Unlocked"));
        Assert.Equal(84, PlayerPrefs.GetInt("Coins"));
        Click(GameObject.Find("Post"));
        Assert.Single(Host.OpenedURLs);
        // After each button's scene loads, the level is reset to HLevel_5 and the results
        // reloaded, so every button starts from the same state.
        foreach (var (button, scene) in new[] { ("next", "HLevel_6"), ("replay", "HLevel_5"), ("store", "Store"), ("LevelsMenu", "Level_Menu") })
        {
            Click(GameObject.Find(button));
            Host.Steps(25);
            Assert.Equal(scene, Application.loadedLevelName);
            Lm.ActiveLevel = "HLevel_5";
            Host.Step();
            Host.Load("Transition_Menu");
            Host.Step();
        }
    }

    [Fact]
    public void CelebrationIsRecordedPlayedOnAWinAndCanBeMuted()
    {
        Win(5, 0);
        Click(GameObject.Find("mic"));
        Click(GameObject.Find("next"));   // left while recording: that recording is lost
        // 160 frames is enough to finish a recording, as the second try shows.
        Host.Steps(160);
        Assert.False(Lm.CelebrationRecorded);
        Host.Load("Transition_Menu");
        Host.Step();
        Click(GameObject.Find("mic"));
        Host.Steps(160);
        Assert.True(Lm.CelebrationRecorded);
        Click(GameObject.Find("playRec"));
        var voice = Lm.GetComponent<AudioSource>();
        Assert.True(voice.isPlaying);
        Assert.Equal(3, voice.clip.length);
        // Once a celebration is recorded, GUI Rec1 is gone and the camera sits at x 0.
        Host.Load("Transition_Menu");
        Host.Step();
        Assert.Null(GameObject.Find("GUI Rec1"));
        Assert.Equal(0, Camera.main.transform.position.x);

        // The first pass plays the voice and then mutes it, so the second pass stays silent.
        foreach (var muted in new[] { false, true })
        {
            voice.Stop();
            Camera.main.GetComponent<GC_TransitionMenu>().StartCoroutine(Lm.LoadTransitionMenu());
            Assert.Equal(!muted, voice.isPlaying);
            Lm.MuteCelebration();
        }
    }

    [Fact]
    public void AnAdvertShowsEveryEighthLevel()
    {
        // Level 7 shows no advert, but reaching level 8 shows one.
        Win(7, 1);
        Assert.Equal(0, Host.AdvertsShown);
        Lm.ActiveLevel = "HLevel_8";
        Host.Step();
        Host.Load("Transition_Menu");
        Host.Step();
        Assert.Equal(1, Host.AdvertsShown);
    }
}
