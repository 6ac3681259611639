using UnityEngine;
using System.Collections;

/// <summary>
/// The "Level Manager" of the first scene, kept across loads: the active level with its bones, time
/// and power-up flags, the saved progress, the sound settings and the recorded celebration.
/// </summary>
public class GC_LevelManager : MonoBehaviour
{
    public static GC_LevelManager lvlManager;

    public int CurrBones;
    // Seconds played in the active level until it is completed.
    public float LevelTime;
    public bool LevelCompleted;
    public bool LevelReplayed;
    public bool DoubleActivated, MagnetActivated, CanUseDestroy;
    public int PrefarredHand;

    float celebrationTime = 3f;
    int recordLength = 3;
    string activeLevel = string.Empty;
    bool destroyActivated, muted, celebrationMuted;
    AudioClip celebration;

    void Awake()
    {
        // Every scene that holds a copy of the manager keeps the first one only.
        if (lvlManager != null)
        {
            Destroy(gameObject);
            return;
        }
        lvlManager = this;
        DontDestroyOnLoad(gameObject);
        IsMuted = PlayerPrefs.GetInt("IsMuted") == 1;
        celebrationMuted = PlayerPrefs.GetInt("celebrationMuted") == 1;
        PrefarredHand = PlayerPrefs.GetInt("PrefHand");
        UnlockFirstLevels();
    }

    // Levels 1-3 are open from the first start; a best score already kept under the key stays.
    void UnlockFirstLevels()
    {
        for (int i = 1; i <= 3; i++)
            if (!PlayerPrefs.HasKey("HLevel_" + i + "_Unlocked"))
                PlayerPrefs.SetInt("HLevel_" + i + "_Unlocked", 1);
    }

    void Update()
    {
        if (!LevelCompleted && activeLevel.StartsWith("HLevel_"))
            LevelTime += Time.deltaTime;
    }

    /// <summary>
    /// Setting it loads the scene of that name; opening a level starts it afresh.
    /// </summary>
    public string ActiveLevel
    {
        get { return activeLevel; }
        set
        {
            activeLevel = value;
            if (value.StartsWith("HLevel_"))
            {
                CurrBones = 0;
                LevelTime = 0;
                LevelCompleted = false;
                DoubleActivated = false;
                MagnetActivated = false;
                DestroyActivated = false;
                CanUseDestroy = false;
            }
            Load(value);
        }
    }

    // Arming destroy lets the next tapped enemy be removed; destroyPowerup clears both flags.
    public bool DestroyActivated
    {
        get { return destroyActivated; }
        set
        {
            destroyActivated = value;
            if (value)
                CanUseDestroy = true;
        }
    }

    public bool IsMuted
    {
        get { return muted; }
        set
        {
            muted = value;
            AudioListener.volume = muted ? 0 : 1;
            PlayerPrefs.SetInt("IsMuted", muted ? 1 : 0);
        }
    }

    public bool MicConnected
    {
        get { return Microphone.devices.Length > 0; }
    }

    public bool CelebrationRecorded
    {
        get { return celebration != null; }
    }

    /// <summary>
    /// Completes the level, keeps its best star count (bones, 0-3) under its name and unlocks the
    /// next one, unless its key already holds a value such as a best score.
    /// </summary>
    public void UnlockNextLevel(string level)
    {
        LevelCompleted = true;
        int stars = System.Math.Min(CurrBones, 3);
        if (stars > PlayerPrefs.GetInt(level))
            PlayerPrefs.SetInt(level, stars);

        string next = "HLevel_" + (int.Parse(level.Split('_')[1]) + 1) + "_Unlocked";
        if (!PlayerPrefs.HasKey(next))
            PlayerPrefs.SetInt(next, 1);
    }

    public bool GetUnlockedLevel(string key)
    {
        return PlayerPrefs.GetInt(key) != 0;
    }

    public int GetCollectedBones(string level)
    {
        return PlayerPrefs.GetInt(level);
    }

    // Waits for the win celebration, then shows the results of ActiveLevel.
    public IEnumerator LoadTransitionMenu()
    {
        if (CelebrationRecorded && !celebrationMuted)
            PlayCelebration();
        yield return new WaitForSeconds(celebrationTime);
        Load("Transition_Menu");
    }

    public IEnumerator LoadLevelsMenu()
    {
        yield return new WaitForSeconds(.5f);
        ActiveLevel = "Level_Menu";
    }

    public void LoadNextLevel()
    {
        int next = int.Parse(activeLevel.Split('_')[1]) + 1;
        if (next > 52)
            ActiveLevel = "Level_Menu";
        else
            ActiveLevel = "HLevel_" + next;
    }

    public void ReplayLevel()
    {
        ActiveLevel = activeLevel;
        LevelReplayed = true;
    }

    public void LoadStartMenu()
    {
        ActiveLevel = "Start_Menu";
    }

    public IEnumerator RecordCelebration()
    {
        AudioClip clip = Microphone.Start(null, false, recordLength, 44100);
        yield return new WaitForSeconds(recordLength);
        Microphone.End(null);
        celebration = clip;
        PlayerPrefs.SetInt("celebrationRecorded", 1);
    }

    public void PlayCelebration()
    {
        GetComponent<AudioSource>().clip = celebration;
        GetComponent<AudioSource>().Play();
    }

    // Turns the celebration played on a win off and on.
    public void MuteCelebration()
    {
        celebrationMuted = !celebrationMuted;
        PlayerPrefs.SetInt("celebrationMuted", celebrationMuted ? 1 : 0);
    }

    // Clears the saved progress; the settings held here stay saved and levels 1-3 open again.
    public void ResetGame()
    {
        PlayerPrefs.DeleteAll();
        IsMuted = muted;
        PlayerPrefs.SetInt("PrefHand", PrefarredHand);
        PlayerPrefs.SetInt("celebrationMuted", celebrationMuted ? 1 : 0);
        if (CelebrationRecorded)
            PlayerPrefs.SetInt("celebrationRecorded", 1);
        UnlockFirstLevels();
    }

    // Detached first: parented to a camera of this scene, the manager would be unloaded with it.
    void Load(string scene)
    {
        transform.parent = null;
        Application.LoadLevel(scene);
    }
}
