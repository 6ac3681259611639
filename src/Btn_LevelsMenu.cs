/*
 * Runs the level-select screen, where each level is an object named by its number and groups sit
 * on backgrounds named "bg" plus a group number. The main camera jumps between these backgrounds.
 * Start restores saved badge sprites, greys locked levels from 4 up, and gives each unlocked level
 * a sprite from its collected-bones count. ChangeBadge moves to a group, gets its share of
 * collected bones from colectedPercent and saves a golden, silver or bronz badge. Update turns a
 * click into a chosen level, a group change or a jump to the store.
 */
using UnityEngine;



public class Btn_LevelsMenu : MonoBehaviour
{
    string levelPrefix = "HLevel_";
    string unlockedSuffix = "_Unlocked";
    public Sprite s_3_0, s_3_1, s_3_2, s_3_3;
    public Sprite silver;
    public Sprite golden;
    public Sprite bronz;
    public Sprite empty;
    GameObject level;
    /// <summary>
    /// The current group starts at 1 in Start; next and qm add one, back and close subtract one,
    /// and no bounds are kept here.
    /// </summary>
    int groupNum;
    float cameraMoveIncreament = 16.6f;

    /// <summary>
    /// A share of 0.9 and up gives golden, 0.4 up to 0.9 silver, and below 0.4 bronz; an unknown
    /// group returns -1 and so gets bronz. The result is saved under "Badge" plus the number for
    /// Start to restore.
    /// </summary>
    public void ChangeBadge(int num)
    {
        groupNum = num;
        Camera.main.transform.position = new Vector3(GameObject.Find("bg" + num).transform.position.x, 0, -10);

        string badgeName = "Badge";

        badgeName += num;
        float percent = colectedPercent(num);
        print("percent " + percent);
        if (percent >= 0.9f)
        {

            GameObject.Find(badgeName).GetComponent<SpriteRenderer>().sprite = golden;
            PlayerPrefs.SetString("Badge" + num, "golden");
            GameObject.Find(badgeName).GetComponent<Animator>().enabled = true;
        }
        else if (percent < 0.9f && percent >= 0.4f)
        {
            GameObject.Find(badgeName).GetComponent<SpriteRenderer>().sprite = silver;
            PlayerPrefs.SetString("Badge" + num, "silver");
            GameObject.Find(badgeName).GetComponent<Animator>().enabled = true;
        }
        else if (percent < 0.4f)
        {
            GameObject.Find(badgeName).GetComponent<SpriteRenderer>().sprite = bronz;
            PlayerPrefs.SetString("Badge" + num, "bronz");
            GameObject.Find(badgeName).GetComponent<Animator>().enabled = true;
        }

    }

    /// <summary>
    /// Sums the stored values of the group's levels and divides by three per level. Group 1 covers
    /// levels 1 to 8 over 24, group 4 covers 33 to 40 over 24, and groups 2, 3 and 5 have twelve
    /// levels each over 36. For example, 22 in group 1 gives about 0.92. Any other group number
    /// returns -1.
    /// </summary>
    public float colectedPercent(int num)
    {
        string levelKey = "HLevel_";
        int sum = 0;
        switch (num)
        {
            case 1:
                for (int i = 1; i <= 8; i++)
                {
                    // The key is built, read and then reset on each pass, for example "HLevel_3";
                    // a missing key reads as 0.
                    levelKey += string.Empty + i;
                    sum += PlayerPrefs.GetInt(levelKey);

                    levelKey = "HLevel_";
                }
                return sum / 24f;

            case 2:
                for (int i = 9; i <= 20; i++)
                {
                    levelKey += string.Empty + i;
                    sum += PlayerPrefs.GetInt(levelKey);


                    levelKey = "HLevel_";
                }
                return sum / 36f;
            case 3:
                for (int i = 21; i <= 32; i++)
                {
                    levelKey += string.Empty + i;
                    sum += PlayerPrefs.GetInt(levelKey);


                    levelKey = "HLevel_";
                }
                return sum / 36f;

            case 4:
                for (int i = 33; i <= 40; i++)
                {
                    levelKey += string.Empty + i;
                    sum += PlayerPrefs.GetInt(levelKey);


                    levelKey = "HLevel_";
                }
                return sum / 24f;

            case 5:
                for (int i = 41; i <= 52; i++)
                {
                    levelKey += string.Empty + i;
                    sum += PlayerPrefs.GetInt(levelKey);


                    levelKey = "HLevel_";
                }
                return sum / 36f;

        }
        return -1;
    }
    // Use this for initialization
    void Start()
    {
        string badgeName = "Badge";
        // Badge0 to Badge5 are checked; a key holding none of the four values leaves the sprite as
        // placed in the scene.
        for (int i = 0; i <= 5; i++)
        {

            badgeName += string.Empty + i;

            if (PlayerPrefs.GetString(badgeName) == "golden")
            {
                GameObject.Find(badgeName).GetComponent<SpriteRenderer>().sprite = golden;
            }
            if (PlayerPrefs.GetString(badgeName) == "silver")
            {
                GameObject.Find(badgeName).GetComponent<SpriteRenderer>().sprite = silver;
            }
            if (PlayerPrefs.GetString(badgeName) == "bronz")
            {
                GameObject.Find(badgeName).GetComponent<SpriteRenderer>().sprite = bronz;
            }
            if (PlayerPrefs.GetString(badgeName) == "BadgeEmpty")
            {
                GameObject.Find(badgeName).GetComponent<SpriteRenderer>().sprite = empty;
            }

            badgeName = "Badge";
        }

        groupNum = 1;

        Color locked = new Color32(100, 100, 100, 255);



        // Greying starts at level 4, so levels 1 to 3 keep their colour, matching the Update cases
        // that select them without an unlock check.
        for (int i = 4; i <= 52; i++)
        {
            level = GameObject.Find(string.Empty + i);
            if (!GC_LevelManager.lvlManager.GetUnlockedLevel(levelPrefix + i + unlockedSuffix))
            {

                level.GetComponent<Renderer>().material.color = locked;
            }

        }


        Camera.main.transform.position = new Vector3(GameObject.Find("bg1").transform.position.x, 0, -10);
        for (int i = 1; i <= 52; i++)
        {
            if (GC_LevelManager.lvlManager.GetUnlockedLevel(levelPrefix + i + unlockedSuffix))
            {
                // The case is "s_3_" plus the collected count, so only counts 0 to 3 change the
                // sprite.
                switch ("s_3_" + GC_LevelManager.lvlManager.GetCollectedBones("HLevel_" + i))
                {


                    case "s_3_0":
                        GameObject.Find(string.Empty + i).GetComponent<SpriteRenderer>().sprite = s_3_0;
                        break;
                    case "s_3_1":
                        GameObject.Find(string.Empty + i).GetComponent<SpriteRenderer>().sprite = s_3_1;
                        break;
                    case "s_3_2":
                        GameObject.Find(string.Empty + i).GetComponent<SpriteRenderer>().sprite = s_3_2;
                        break;
                    case "s_3_3":
                        GameObject.Find(string.Empty + i).GetComponent<SpriteRenderer>().sprite = s_3_3;
                        break;
                }
            }

        }




    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A zero-direction ray tests what lies under the clicked world point; this object's
            // own Camera converts the point, while the moves below act on Camera.main.
            RaycastHit2D hit = Physics2D.Raycast(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit)
            {

                switch (hit.collider.gameObject.name)
                {
                    case "1":
                        GC_LevelManager.lvlManager.ActiveLevel = "HLevel_1";
                        break;
                    case "2":
                        GC_LevelManager.lvlManager.ActiveLevel = "HLevel_2";
                        break;
                    case "3":
                        GC_LevelManager.lvlManager.ActiveLevel = "HLevel_3";
                        break;
                    case "next":

                        groupNum += 1;
                        Camera.main.transform.position = new Vector3(GameObject.Find("bg" + groupNum).transform.position.x, 0, -10);

                        break;

                    case "back":
                        groupNum -= 1;
                        Camera.main.transform.position = new Vector3(GameObject.Find("bg" + groupNum).transform.position.x, 0, -10);
                        break;

                    // qm and close each step one group and hide or show the main camera's first
                    // two children; close undoes qm.
                    case "qm":
                        groupNum += 1;
                        Camera.main.transform.position = new Vector3(GameObject.Find("bg" + groupNum).transform.position.x, 0, -10);
                        Camera.main.transform.GetChild(0).gameObject.SetActive(false);
                        Camera.main.transform.GetChild(1).gameObject.SetActive(false);

                        break;

                    case "facebook":
                        Application.OpenURL("https://social.example/game-page/photos/1");

                        break;
                    case "close":
                        groupNum -= 1;
                        Camera.main.transform.position = new Vector3(GameObject.Find("bg" + groupNum).transform.position.x, 0, -10);
                        Camera.main.transform.GetChild(0).gameObject.SetActive(true);
                        Camera.main.transform.GetChild(1).gameObject.SetActive(true);

                        break;

                    case "store":
                        Application.LoadLevel("Store");
                        break;

                    // Any other name is read as a level number and becomes active only if the
                    // level manager reports it unlocked.
                    default:
                        if (GC_LevelManager.lvlManager.GetUnlockedLevel(levelPrefix + hit.collider.gameObject.name + unlockedSuffix))
                        {
                            GC_LevelManager.lvlManager.ActiveLevel = "HLevel_" + hit.collider.gameObject.name;

                        }

                        break;
                }
            }

        }
    }
}
