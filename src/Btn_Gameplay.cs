/*
 * Runs the in-game HUD. On start it lays out the interface for one of two camera setups, chosen by
 * the stored PrefHand value. Each frame it copies the stored power-up counts into text and handles
 * taps. A single raycast from the first new touch picks a button by object name: pause, resume,
 * replay, the levels menu, or spending a stored double, magnet or destroy charge. Spending goes
 * through PlayerPrefs counts and flags on GC_LevelManager.lvlManager, and the power-ups, pause and
 * replay all need a non-zero timeScale, so they do nothing while paused.
 */
using UnityEngine;
using System.Collections;

public class Btn_Gameplay : MonoBehaviour
{
    /// <summary>
    /// These scene objects are found by name once in Start and used by every later frame, so Start
    /// must run before Update.
    /// </summary>
    Transform pauseMenu, UISystem, pwrUps;
    public Sprite pauseOn, replayOn;
    public Sprite goldenBone;
    /// <summary>
    /// Taken in Start from the pause object's sprite at load and used to restore that look after
    /// resuming.
    /// </summary>
    Sprite pauseOff;
    GameObject destroyText, magnetText, doubleText;
    // Use this for initialization
    void Start()
    {
        pauseMenu = GameObject.Find("pauseMenu").transform;
        UISystem = GameObject.Find("UISystem").transform;
        pwrUps = GameObject.Find("PowerUpcounter").transform;
        pauseOff = GameObject.Find("pause").GetComponent<SpriteRenderer>().sprite;
        destroyText = GameObject.Find("numDes");
        magnetText = GameObject.Find("numMag");
        doubleText = GameObject.Find("numDouble");

        // PrefHand 1 switches to the second camera and mirrors the HUD. A 180-degree turn about y
        // flips the menu, the double button and the count texts, and the UI and counter roots go
        // to z 5 and 6 instead of -5 and -6.
        if (PlayerPrefs.GetInt("PrefHand") == 1)
        {
            GameObject.Find("Main Camera1").GetComponent<Camera>().enabled = false;
            GameObject.Find("Main Camera1").GetComponent<AudioListener>().enabled = false;
            GameObject.Find("Main Camera2").GetComponent<Camera>().enabled = true;
            GameObject.Find("Main Camera2").GetComponent<AudioListener>().enabled = true;
            pauseMenu.Rotate(0, 180, 0);

            GameObject.Find("double").transform.Rotate(0, 180, 0);

            UISystem.position = new Vector3(UISystem.position.x, UISystem.position.y, 5);



            pwrUps.position = new Vector3(pwrUps.position.x, pwrUps.position.y, 6);

            destroyText.transform.Rotate(0, 180, 0);
            magnetText.transform.Rotate(0, 180, 0);
            doubleText.transform.Rotate(0, 180, 0);


        }
        else
        {
            UISystem.position = new Vector3(UISystem.position.x, UISystem.position.y, -5);

            pwrUps.position = new Vector3(pwrUps.position.x, pwrUps.position.y, -6);

            // Only this branch makes the Level Manager a child of the first camera, at its local
            // origin; the replay and levels-menu buttons detach it again.
            GameObject.Find("Level Manager").transform.parent = GameObject.Find("Main Camera1").transform;

            GameObject.Find("Level Manager").transform.localPosition = new Vector3(0, 0, 0);



        }

    }

    // Update is called once per frame
    void Update()
    {
        // Counts are reread every frame, so a charge spent below shows on the next frame.
        destroyText.GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("destroy");
        doubleText.GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("double");
        magnetText.GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("magnet");

        // The destroy button is white while any enemy-tagged object exists and beige (227, 200,
        // 167) otherwise.
        if (GameObject.FindGameObjectWithTag("enemy") != null)
        {
            Color color = new Color32(255, 255, 255, 255);
            GameObject.Find("destroy").GetComponent<Renderer>().material.color = color;
        }
        else
        {
            Color color = new Color32(227, 200, 167, 255);
            GameObject.Find("destroy").GetComponent<Renderer>().material.color = color;
        }


        if (Input.touchCount > 0)
        {
            Ray ray = new Ray();
            RaycastHit2D hit = new RaycastHit2D();
            // Only a touch that has just begun is raycast; on other phases hit stays empty
            // and nothing fires.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                hit = Physics2D.GetRayIntersection(ray);

            }

            if (hit)
            {
                // Buttons are told apart only by the hit object's name, so a renamed scene object
                // no longer matches any case.
                switch (hit.collider.gameObject.name)
                {
                    case "pause":
                        if (Time.timeScale != 0)
                        {

                            // Pausing brings the menu to the camera's x and y, keeping its own z,
                            // then freezes scaled time.
                            pauseMenu.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, pauseMenu.position.z);

                            GameObject.Find("pause").GetComponent<SpriteRenderer>().sprite = pauseOn;
                            Time.timeScale = 0;

                        }
                        break;

                    case "replay":
                        if (Time.timeScale != 0)
                        {

                            GameObject.Find("Level Manager").transform.parent = null;
                            GameObject.Find("replay").GetComponent<SpriteRenderer>().sprite = replayOn;

                            GameObject.Find("flash").GetComponent<fadingOut>().activateFlash(0.2f);

                        }

                        break;

                    case "double":
                        if (Time.timeScale != 0)
                        {
                            print("double");
                            // A charge is spent only while the count is positive and double mode
                            // is off. For example, a count of 2 becomes 1, and every bone that
                            // exists at this moment gets the golden sprite.
                            if (PlayerPrefs.GetInt("double") > 0)
                            {

                                    int count = PlayerPrefs.GetInt("double");
                                    if (count > 0 && !GC_LevelManager.lvlManager.DoubleActivated)
                                    {
                                        GC_LevelManager.lvlManager.DoubleActivated = true;
                                        print("double  " + GC_LevelManager.lvlManager.DoubleActivated);
                                    PlayerPrefs.SetInt("double", --count);


                                    GameObject[] bones = GameObject.FindGameObjectsWithTag("bone");

                                        for (int i = 0; i < bones.Length; i++)
                                        {

                                            bones[i].GetComponent<SpriteRenderer>().sprite = goldenBone;
                                        }
                                    }

                            } 
                        }

                        break;

                    case "magnet":
                        // Magnet needs a Bubble-tagged object and a positive count; a tap while
                        // the magnet is already active spends nothing.
                        if (Time.timeScale != 0 && GameObject.FindGameObjectWithTag("Bubble") != null && PlayerPrefs.GetInt("magnet") > 0)
                        {
                            int count = PlayerPrefs.GetInt("magnet");

                            print("magnet");
                            if (count > 0 && !GC_LevelManager.lvlManager.MagnetActivated)
                            {
                                GC_LevelManager.lvlManager.MagnetActivated = true;
                                print("magnet active or not " + GC_LevelManager.lvlManager.MagnetActivated);

                                PlayerPrefs.SetInt("magnet", --count);



                                // WaitForSeconds follows Time.timeScale, so pausing during these 3
                                // seconds delays the flag's reset.
                                StartCoroutine(ResetMagnet(3f));

                            }

                        }


                        break;

                    case "destroy":
                        // With no enemy present the tap spends nothing and only sets the beige
                        // tint.
                        if (Time.timeScale != 0 && PlayerPrefs.GetInt("destroy") > 0)
                        {
                            if (GameObject.FindGameObjectWithTag("enemy") != null)
                            {
                                Color color = new Color32(255, 255, 255, 255);
                                GameObject.Find("destroy").GetComponent<Renderer>().material.color = color;

                                int count = PlayerPrefs.GetInt("destroy");

                                if (count > 0 && !GC_LevelManager.lvlManager.DestroyActivated)
                                    {
                                        GC_LevelManager.lvlManager.DestroyActivated = true;
                                        print("Destroy active or not " + GC_LevelManager.lvlManager.DestroyActivated);

                                        PlayerPrefs.SetInt("destroy", --count);

                                    }


                            }
              

                            else
                            {
                                Color color = new Color32(227, 200, 167, 255);
                                GameObject.Find("destroy").GetComponent<Renderer>().material.color = color;
                            }

                        }


                        break;

                    // Play and LevelsMenu skip the timeScale check, so they work from the pause
                    // menu while time is stopped.
                    case "play":
                        Time.timeScale = 1;
                        GameObject.Find("pause").GetComponent<SpriteRenderer>().sprite = pauseOff;
                        // Parking the menu at y 50 takes it off the camera's y, which the check
                        // after this switch uses to restore the pause sprite.
                        pauseMenu.position = new Vector3(pauseMenu.position.x, 50, pauseMenu.position.z);

                        break;
                    case "LevelsMenu":
                        // timeScale is global, so it is set back to 1 here or the next scene would
                        // start frozen when this is pressed while paused.
                        GameObject.Find("Level Manager").transform.parent = null;
                        StartCoroutine(GC_LevelManager.lvlManager.LoadLevelsMenu());
                        Time.timeScale = 1;
                        break;

                }
            }
        }
        // On every frame the menu is away from the camera's height, the pause button shows its
        // load-time sprite again.
        if (pauseMenu.position.y != Camera.main.transform.position.y && pauseOff != null)
        {
            GameObject.Find("pause").GetComponent<SpriteRenderer>().sprite = pauseOff;
        }


    }


    IEnumerator ResetMagnet(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GC_LevelManager.lvlManager.MagnetActivated = false;
    }

}
