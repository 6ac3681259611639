// The start, the menus, options, credits, sound, hand and reset.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens a menu scene, clicks or taps objects by name, and checks the loaded scene, the
/// camera, sprites and saved preferences.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void SplashOpensStartMenuAndTheFirstManagerSurvives()
    {
        GameObject copy = null;
        // Start_Menu is registered first with its own Level Manager, so loading it checks that the
        // first scene's manager outlives the scene change and the later copy is removed.
        Host.Scene("Start_Menu", () => { MainCam(); copy = Obj("Level Manager"); copy.AddComponent<GC_LevelManager>(); });
        Host.Build(() => { Manager(); var splash = Obj("Splash"); With<Animator>(splash).enabled = false; With<GoToStart>(splash); });
        var first = Lm;
        // The splash's Animator is on after 60 frames while the first, unnamed scene is still
        // loaded; Start_Menu follows within 70 more frames.
        Host.Steps(60);
        Assert.True(GameObject.Find("Splash").GetComponent<Animator>().enabled);
        Assert.Equal("", Application.loadedLevelName);
        Host.Steps(70);
        Assert.Equal("Start_Menu", Application.loadedLevelName);
        Assert.Same(first, Lm);
        Assert.False(copy);
        Assert.Null(GameObject.Find("Splash"));
    }

    /// <summary>
    /// The eight start-menu buttons, built in this order at x = 2i - 7, from -7 to 7, on y 0.
    /// </summary>
    static readonly string[] StartButtons = { "play", "options", "store", "yes", "no", "Facebook", "christmasIcon", "rate" };

    [Fact]
    public void StartMenuButtonsOpenScenesQuitAndLinks()
    {
        // The camera starts at (0.6, 0.7, -10), the spot the no button is expected to return it to
        // below.
        Open("Start_Menu", () => { With<Btn_StartMenu>(MainCam(.6f, .7f)); for (int i = 0; i < 8; i++) Solid(StartButtons[i], 2 * i - 7); });
        foreach (var (button, scene) in new[] { ("play", "Level_Menu"), ("options", "Options"), ("store", "Store") })
        {
            Click(GameObject.Find(button));
            Assert.Equal(scene, Application.loadedLevelName);
            Lm.ActiveLevel = "Start_Menu";
            Host.Step();
        }
        Camera.main.transform.position = new Vector3(0, -20, -10);
        Click(GameObject.Find("no"));
        Assert.Equal(new Vector3(.6f, .7f, -10f), Camera.main.transform.position);
        // A press at (-9, 3) lands on no button and must not quit.
        Host.Press(new Vector3(-9, 3, 0));
        Host.Step();
        Assert.False(Host.QuitAsked);
        foreach (var b in new[] { "yes", "Facebook", "christmasIcon", "rate" }) Click(GameObject.Find(b));
        Assert.True(Host.QuitAsked);
        // Quit comes from yes, while Facebook, christmasIcon and rate each open a different page.
        Assert.Equal(3, Host.OpenedURLs.Distinct().Count());
    }

    /// <summary>
    /// Level select: five pages 16.6 units apart, each with a badge, level buttons named 1 to 52 at
    /// (2i, 3), and six controls at (2i, -3); info and hint are children of the camera.
    /// </summary>
    static void LevelMenu()
    {
        var cam = MainCam();
        With<Btn_LevelsMenu>(cam);
        Obj("info", parent: cam.transform);
        Obj("hint", parent: cam.transform);
        for (int i = 1; i <= 5; i++) { Obj("bg" + i, 16.6f * (i - 1)); With<Animator>(With<SpriteRenderer>(Obj("Badge" + i)).gameObject); }
        for (int i = 1; i <= 52; i++) With<SpriteRenderer>(Solid("" + i, 2 * i, 3));
        string[] buttons = { "next", "back", "qm", "close", "facebook", "store" };
        for (int i = 0; i < buttons.Length; i++) Solid(buttons[i], 2 * i, -3);
    }

    [Fact]
    public void LevelSelectRestoresBadgesTintsStarsAndOpensUnlockedLevels()
    {
        // Saved state: the second badge is golden, and level 7 is unlocked with 2 stars.
        PlayerPrefs.SetString("Badge2", "golden");
        PlayerPrefs.SetInt("HLevel_7_Unlocked", 1);
        PlayerPrefs.SetInt("HLevel_7", 2);
        Open("Level_Menu", LevelMenu);
        var menu = Camera.main.GetComponent<Btn_LevelsMenu>();
        // The sprites are given after Open, before the extra frame after which the checks below
        // expect them in use.
        menu.golden = new Sprite(); menu.s_3_2 = new Sprite(); menu.s_3_0 = new Sprite();
        Host.Step();
        Assert.Same(menu.s_3_0, GameObject.Find("3").GetComponent<SpriteRenderer>().sprite);
        Assert.Same(menu.golden, GameObject.Find("Badge2").GetComponent<SpriteRenderer>().sprite);
        // Locked level 4 gets Grey, Color32 with 100 in each colour channel, about 0.392; unlocked
        // level 7 stays white with the two-star sprite.
        Assert.Equal(Grey, Tint("4"));
        Assert.Equal(Color.white, Tint("7"));
        Assert.Same(menu.s_3_2, GameObject.Find("7").GetComponent<SpriteRenderer>().sprite);

        // next moves the camera one page, 16.6 units; back returns it; qm removes info; close
        // leaves the camera at 0 with hint kept.
        Click(GameObject.Find("next"));
        Assert.Equal(16.6f, Camera.main.transform.position.x);
        Click(GameObject.Find("back"));
        Click(GameObject.Find("qm"));
        Assert.False(GameObject.Find("info"));
        Click(GameObject.Find("close"));
        Assert.Equal(0, Camera.main.transform.position.x);
        Assert.True(GameObject.Find("hint"));
        Click(GameObject.Find("facebook"));
        Assert.Single(Host.OpenedURLs);
        // Locked level 9 keeps the menu loaded, while 2, 7 and store each open their scene;
        // Host.Load returns to the menu after each.
        Click(GameObject.Find("9"));
        Assert.Equal("Level_Menu", Application.loadedLevelName);
        foreach (var level in new[] { "2", "7", "store" })
        {
            Click(GameObject.Find(level));
            Assert.Equal(level == "store" ? "Store" : "HLevel_" + level, Application.loadedLevelName);
            Host.Load("Level_Menu");
            Host.Step();
        }
    }

    [Fact]
    public void GroupBadgeFollowsTheStarShare()
    {
        for (int i = 1; i <= 8; i++) PlayerPrefs.SetInt("HLevel_" + i, i <= 6 ? 3 : 2);   // 22 of 24
        for (int i = 9; i <= 16; i++) PlayerPrefs.SetInt("HLevel_" + i, 2);              // 16 of 36
        for (int i = 21; i <= 27; i++) PlayerPrefs.SetInt("HLevel_" + i, 2);             // 14 of 36
        Open("Level_Menu", LevelMenu);
        var menu = Camera.main.GetComponent<Btn_LevelsMenu>();
        menu.ChangeBadge(1);
        menu.ChangeBadge(2);
        menu.ChangeBadge(3);
        // The shares, about 92%, 44% and 39%, are expected to give golden, silver and bronz,
        // stored as Badge1 to Badge3.
        Assert.Equal(new[] { "golden", "silver", "bronz" }, new[] { 1, 2, 3 }.Select(n => PlayerPrefs.GetString("Badge" + n)));
        Assert.True(GameObject.Find("Badge3").GetComponent<Animator>().enabled);
        // After ChangeBadge(3) the camera stands on the third page, 2 × 16.6 = 33.2, with that
        // badge's Animator on; group 6, past the five badges built, reports -1.
        Assert.Equal(33.2f, Camera.main.transform.position.x);
        Assert.Equal(-1, menu.colectedPercent(6));
    }

    /// <summary>
    /// Options: mic, play, mute, reset, yes, no and credits buttons along y 0, a reset window at x
    /// 30, and the GUI Rec1 and GUI Rec2 objects.
    /// </summary>
    static void Options()
    {
        var cam = MainCam();
        With<AudioListener>(cam);
        With<Btn_Options>(cam);
        With<Animator>(With<SpriteRenderer>(Solid("mic", -6)).gameObject);
        With<SpriteRenderer>(Solid("playRec", -4));
        foreach (var (name, x) in new[] { ("MuteRec", -2), ("Reset", 0), ("yes", 2), ("no", 4), ("credits", 6) }) Solid(name, x);
        Obj("resetWindow", 30);
        Obj("GUI Rec1");
        Obj("GUI Rec2");
    }

    [Fact]
    public void OptionsRecordPlayMuteAndCredits()
    {
        Open("Options", Options);
        Host.Step();
        Assert.True(GameObject.Find("GUI Rec1"));
        Assert.Equal(Grey, Tint("playRec"));
        Tap(GameObject.Find("mic"));
        Assert.True(Microphone.IsRecording(null));
        // The recording runs, and 150 frames after the tap the manager and the celebrationRecorded
        // preference both mark it as recorded.
        Host.Steps(150);
        Assert.True(Lm.CelebrationRecorded);
        Assert.Equal(1, PlayerPrefs.GetInt("celebrationRecorded"));
        Tap(GameObject.Find("playRec"));
        Assert.True(Lm.GetComponent<AudioSource>().isPlaying);
        Tap(GameObject.Find("MuteRec"));
        Assert.Equal(1, PlayerPrefs.GetInt("celebrationMuted"));
        // Reset moves the camera to the reset window at x 30.
        Tap(GameObject.Find("Reset"));
        Assert.Equal(30, Camera.main.transform.position.x);
        Tap(GameObject.Find("credits"));
        Assert.Equal("Credits", Application.loadedLevelName);

        PlayerPrefs.SetInt("HLevel_2_Unlocked", 4500);   // a best score: level 2 was won
        Lm.ActiveLevel = "Options";
        // Back in Options with level 2 won, GUI Rec1 is gone and the mic shows greenMic.
        Host.Steps(2);
        Assert.Null(GameObject.Find("GUI Rec1"));
        Assert.Same(Camera.main.GetComponent<Btn_Options>().greenMic, GameObject.Find("mic").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void ResetYesClearsProgressKeepsSettingsAndNoOnlyComesBack()
    {
        Open("Options", Options);
        PlayerPrefs.SetInt("HLevel_5_Unlocked", 1);
        PlayerPrefs.SetInt("HLevel_2_Unlocked", 4500);
        Lm.IsMuted = true;
        PlayerPrefs.SetInt("PrefHand", Lm.PrefarredHand = 1);
        Camera.main.transform.position = new Vector3(30, 0, -10);
        // no brings the camera back from the reset window to (0, 0, -10) and keeps progress.
        Tap(GameObject.Find("no"));
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.True(Lm.GetUnlockedLevel("HLevel_5_Unlocked"));
        // yes removes the level-5 unlock but keeps IsMuted and PrefHand, and leaves
        // HLevel_2_Unlocked at 1 in place of its stored 4500.
        Tap(GameObject.Find("yes"));
        Assert.False(Lm.GetUnlockedLevel("HLevel_5_Unlocked"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "IsMuted", "PrefHand", "HLevel_2_Unlocked" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void SoundButtonFlipsMuteAndAMutedGameStartsWithTheOffSprite()
    {
        Sprite on = new Sprite(), off = new Sprite();
        Open("Options", () => { MainCam(); var s = With<SoundOnOff>(With<SpriteRenderer>(Solid("sound")).gameObject); s.soundOn = on; s.soundOff = off; });
        var sprite = GameObject.Find("sound").GetComponent<SpriteRenderer>();
        // Each click flips Lm.IsMuted and the sprite; muting also sets AudioListener.volume to 0.
        Click(sprite.gameObject);
        Assert.True(Lm.IsMuted);
        Assert.Same(off, sprite.sprite);
        Assert.Equal(0, AudioListener.volume);
        Click(sprite.gameObject);
        Assert.False(Lm.IsMuted);
        Assert.Same(on, sprite.sprite);

        // A fresh start with IsMuted saved as 1 must show soundOff at once, with no click.
        Host.Reset();
        PlayerPrefs.SetInt("IsMuted", 1);
        Open("Options", () => { MainCam(); With<SoundOnOff>(With<SpriteRenderer>(Solid("sound")).gameObject).soundOff = off; });
        Assert.Same(off, GameObject.Find("sound").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void PreferredHandFlipsBetweenOneAndTwo()
    {
        Open("Options", () => { MainCam(); With<SpriteRenderer>(Obj("handDir")); var h = With<prefarred_Hand>(Solid("hand")); h.left = new Sprite(); h.right = new Sprite(); });
        var hand = GameObject.Find("hand");
        // The first click saves hand 1, turns the hand 180 degrees about y and puts the right
        // sprite on handDir; the second gives 2 and turns it back to 0.
        Click(hand);
        Assert.Equal(1, PlayerPrefs.GetInt("PrefHand"));
        Assert.Equal(180, hand.transform.eulerAngles.y);
        Assert.Same(hand.GetComponent<prefarred_Hand>().right, GameObject.Find("handDir").GetComponent<SpriteRenderer>().sprite);
        Click(hand);
        Assert.Equal(2, Lm.PrefarredHand);
        Assert.Equal(0, hand.transform.eulerAngles.y);
    }

    [Fact]
    public void CreditsScrollGoBackAndThePage()
    {
        Open("Credits", () => { MainCam(); With<creditsView>(Solid("credits")); With<Animator>(Obj("OtherCredits")).enabled = false; With<GoBack>(Solid("back", 3)); With<facbookButtonScript>(Solid("fb", -3)); });
        // Holding a press on the credits for two frames moves the camera to x 40 and starts
        // OtherCredits.
        Host.Press(GameObject.Find("credits").transform.position);
        Host.Steps(2);
        Assert.Equal(40, Camera.main.transform.position.x);
        Assert.True(GameObject.Find("OtherCredits").GetComponent<Animator>().enabled);
        Host.Release();
        Click(GameObject.Find("fb"));
        Host.Steps(3);
        Assert.Single(Host.OpenedURLs);
        Click(GameObject.Find("back"));
        // From Credits, back loads Options only after a delay of up to 25 frames.
        Assert.Equal("Credits", Application.loadedLevelName);
        Host.Steps(25);
        Assert.Equal("Options", Application.loadedLevelName);

        // From Options, back goes to Start_Menu instead; a hover alone leaves the time scale at 0,
        // while the click sets it back to 1.
        Host.Scene("Options", () => { MainCam(); With<GoBack>(Solid("back")); });
        Host.Load("Options");
        Time.timeScale = 0;
        Host.Hover(Vector3.zero);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Click(GameObject.Find("back"));
        Assert.Equal("Start_Menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }
}
