/*
 * Runs the end-of-level results screen. Start reads the level's bones and time from
 * GC_LevelManager.lvlManager and computes the score and bonus. It stores a new best under the
 * level's "_Unlocked" key and adds coins for the improvement to the "Coins" preference. Update
 * routes clicks on named colliders to level-manager actions. Once the ShowBones coroutine has
 * spawned the bones and set bonesDisplayed, Update counts the points up frame by frame, then the
 * bonus, then shows the totals.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GC_TransitionMenu : MonoBehaviour {

    public GameObject bonePrefab;
    public Sprite greenMic;

    private int finalScore, coins;
    private int collectedBones;
    private int pointsCounter;
    private int result;
    private int bonus;
    private float bonusTime;
    private int bonusCounter;
    private int screenWidth;
    private int boneValue;
    private float maxDuration;
    /// <summary>
    /// counted is set once the bonus tally has run a frame; countingBonus ends that tally once the
    /// final totals are written.
    /// </summary>
    private bool counted, countingBonus;
    private int preScore;
    private int earnedCoins;
    private bool bonesDisplayed = false;
    private int fontSize;

    private GameObject points, duration, bonusPts;

    void Start()
    {
        screenWidth = UnityEngine.Screen.width;
        points = GameObject.Find("GUI Points");
        duration = GameObject.Find("GUI TimeFactor");
        bonusPts = GameObject.Find("GUI Bonus");

        // The level name shown is the part of ActiveLevel after the first underscore, so "Level_3"
        // appends "3"; ActiveLevel must contain an underscore.
        GameObject.Find("GUI Level Name").GetComponent<TextMesh>().text += GC_LevelManager.lvlManager.ActiveLevel.Split('_')[1];

        collectedBones = GC_LevelManager.lvlManager.CurrBones;
        maxDuration = 60;
        // A player with no stored coins starts with 10, saved before being read back.
        if (!PlayerPrefs.HasKey("Coins"))
        {
            coins = 10;
            PlayerPrefs.SetInt("Coins", coins);

        }
        coins = PlayerPrefs.GetInt("Coins");

        GameObject.Find("coinsTotal").GetComponent<TextMesh>().text = "" + coins;
        
        pointsCounter = 0;
        bonusCounter = 0;
        counted = false;
        countingBonus = true;

        // Only a level time under 60 seconds earns a bonus; 60 or more gives bonusTime 0 and so no
        // bonus.
        if (maxDuration > GC_LevelManager.lvlManager.LevelTime)
            bonusTime = GC_LevelManager.lvlManager.LevelTime;
        else
            bonusTime = 0;

        // The bonus is 15000 divided by the level time, truncated: 30 seconds gives 500 and 7.5
        // seconds gives 2000.
        if (bonusTime > 0)
            bonus = (int)(Mathf.Pow(bonusTime, -1) * 15000);
        else
            bonus = 0;
        if (!GC_LevelManager.lvlManager.DoubleActivated)
            boneValue = 1000;
        else
            boneValue = 2000;
        finalScore = collectedBones * boneValue + bonus;

        // GetInt returns 0 when the key is absent, so a first clear counts in full. Coins come
        // only from the improvement, one per 100 points: raising 2000 to 3500 earns 15.
        preScore = PlayerPrefs.GetInt(GC_LevelManager.lvlManager.ActiveLevel + "_Unlocked");
        if (finalScore > preScore)
        {
            PlayerPrefs.SetInt(GC_LevelManager.lvlManager.ActiveLevel + "_Unlocked", finalScore);
            earnedCoins = (finalScore - preScore) / 100;
        }
        else
            earnedCoins = 0;

        coins += earnedCoins;
        PlayerPrefs.SetInt("Coins", coins);

        GameObject.Find("mic").GetComponent<Animator>().enabled = false;

        //Start location in the recording menu: need to have mic at screenshot location 
        if (!GC_LevelManager.lvlManager.CelebrationRecorded)
        {
            // Without a recorded celebration the camera opens on the recording screen with the GUI
            // layer off. Clicking recHint later moves it to the results view and starts ShowBones
            // there.
            GetComponent<Camera>().transform.position = new Vector3(44.2f, 0, -10);
            GetComponent<Camera>().GetComponent<GUILayer>().enabled = false;
        }
        else
        {
            GameObject.Find("mic").GetComponent<SpriteRenderer>().sprite = greenMic;
            if (collectedBones > 0)
                StartCoroutine(ShowBones(collectedBones));
        }

        // A stored celebrationRecorded of 1 removes the recording hints from the scene.
        if (PlayerPrefs.GetInt("celebrationRecorded") == 1)
        {
            Destroy(GameObject.Find("GUI Rec1"));
            Destroy(GameObject.Find("GUI Rec2"));
            Destroy(GameObject.Find("puppyHand"));
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A zero-length ray from the clicked world point finds the 2D collider under the
            // cursor; its object name picks the action.
            RaycastHit2D hit = Physics2D.Raycast(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit)
            {
                switch (hit.collider.gameObject.name)
                {
                    //Go to recording the celebration
                    case "recHint":
                        GetComponent<Camera>().transform.position = new Vector3(-0.304f, 0, -10);
                        GetComponent<Camera>().GetComponent<GUILayer>().enabled = true;
                        if (collectedBones > 0)
                            StartCoroutine(ShowBones(collectedBones));
                        break;
                    case "next":
                        GC_LevelManager.lvlManager.LoadNextLevel();
                        break;
                    case "replay":
                        GC_LevelManager.lvlManager.ReplayLevel();
                        Time.timeScale = 1;
                        break;
                    case "LevelsMenu":
                        StartCoroutine(GC_LevelManager.lvlManager.LoadLevelsMenu());
                        Time.timeScale = 1;
                        break;
                    case "store":
                        GC_LevelManager.lvlManager.ActiveLevel = "Store";
                        break;
                    case "playRec":
                        // Playback needs both a recording and an enabled AudioListener on this
                        // camera.
                        if (GC_LevelManager.lvlManager.CelebrationRecorded && GetComponent<AudioListener>().enabled == true)
                        {
                            GC_LevelManager.lvlManager.PlayCelebration();
                        }
                        break;

                    case "mic":
                        print("mic");
                        // Recording starts only with a connected microphone while the default
                        // device is idle.
                        if (GC_LevelManager.lvlManager.MicConnected && !Microphone.IsRecording(null))
                        {
                            StartCoroutine(GC_LevelManager.lvlManager.RecordCelebration());

                        }
                        break;

                    case "Post":
                        Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=android.game-site.example");
                        break;
                }
            }
        }

        //Scores counting
        if (bonesDisplayed)
        {
            // The shown points rise by 100 per frame until the bone total is reached, so 3000
            // takes 30 frames. The bonus then rises by 50 per frame.
            if (pointsCounter < (collectedBones * boneValue))
            {
                pointsCounter += 100;
                points.GetComponent<TextMesh>().text = "" + pointsCounter;
                result = pointsCounter;
            }
            else if (bonusCounter < bonus && countingBonus)
            {
                duration.GetComponent<TextMesh>().text = "Time  " + bonusTime.ToString("0.00") + " Sec.";
                bonusPts.GetComponent<TextMesh>().text = "+" + bonusCounter;
                bonusCounter += 50;
                counted = true;

            }

            else if (counted || bonus == 0)
            {
                // This runs when the bonus tally has passed bonus, or at once when there is no
                // bonus. It repeats every later frame, rewriting the same final score and saved
                // coin total.
                bonusPts.GetComponent<TextMesh>().text = "+" + bonus;
                countingBonus = false;
                result = pointsCounter + bonus;
                points.GetComponent<TextMesh>().text = "" + finalScore;
                GameObject.Find("coinsTotal").GetComponent<TextMesh>().text = "" + coins;

            }
        }
    }

    //Showing the bones that were collected after exiting the last wave
    private IEnumerator ShowBones(int nBones)
    {
        AudioSource[] boneSounds = GetComponents<AudioSource>();
        yield return new WaitForSeconds(0.4f);
        for (int iBones = 0; iBones < nBones; iBones++)
        {
            // Bones are laid out 3 units apart from x = -4, so the fourth sits at x = 5. Each one
            // plays the AudioSource at the same index, 0.8 seconds apart.
            Instantiate(bonePrefab, new Vector2(-4 + 3 * iBones, -1.5f), Quaternion.identity);
            boneSounds[iBones].Play();
            yield return new WaitForSeconds(0.8f);
        }
        // Setting this flag starts the score count in Update.
        bonesDisplayed = true;
        yield return null;
    }
}
