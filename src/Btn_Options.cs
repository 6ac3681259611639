/*
 * Handles taps on the options screen by object name. It plays, records or mutes a celebration
 * sound through GC_LevelManager.lvlManager, moves the camera to a reset-confirmation window and
 * back, and opens the credits. Start greys the play button until a recording exists, and removes
 * the recording controls unless levels 1 to 3 are all unlocked.
 */
using UnityEngine;

public class Btn_Options : MonoBehaviour
{
    public Sprite greenMic;
    // Use this for initialization
    void Start()
    {
        GameObject.Find("mic").GetComponent<Animator>().enabled = false;
        if (!GC_LevelManager.lvlManager.CelebrationRecorded)
        {
            Color locked = new Color32(100, 100, 100, 255);
            GameObject.Find("playRec").GetComponent<Renderer>().material.color = locked;

        }
        else
        {
            GameObject.Find("mic").GetComponent<SpriteRenderer>().sprite = greenMic;

        }

        // Each of the three unlock keys must hold exactly 1; otherwise both recording GUI objects
        // are destroyed.
        if (PlayerPrefs.GetInt("HLevel_1_Unlocked") != 1 || PlayerPrefs.GetInt("HLevel_2_Unlocked") != 1 || PlayerPrefs.GetInt("HLevel_3_Unlocked") != 1)
        {
            Destroy(GameObject.Find("GUI Rec1"));
            Destroy(GameObject.Find("GUI Rec2"));

        }


    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Ray ray = new Ray();
            RaycastHit2D hit = new RaycastHit2D();
            // Only a touch that has just begun is raycast; other phases leave hit empty.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                hit = Physics2D.GetRayIntersection(ray);

            }

            if (hit)
            {
                switch (hit.collider.gameObject.name)
                {
                    case "playRec":
                        // Playback also requires this object's AudioListener to be enabled.
                        if (GC_LevelManager.lvlManager.CelebrationRecorded && GetComponent<AudioListener>().enabled)
                        {
                            GC_LevelManager.lvlManager.PlayCelebration();
                        }
                        break;
                    case "mic":
                        // A null device name checks the default microphone, so a tap while
                        // recording starts no second recording coroutine.
                        if (GC_LevelManager.lvlManager.MicConnected && !Microphone.IsRecording(null))
                        {
                            StartCoroutine(GC_LevelManager.lvlManager.RecordCelebration());

                        }
                        break;

                    case "MuteRec":
                        GC_LevelManager.lvlManager.MuteCelebration();
                        break;

                    case "Reset":
                        // Reset only shows the confirmation window by moving the camera to its x;
                        // yes resets the game and no just returns to x 0.
                        Camera.main.transform.position = new Vector3(GameObject.Find("resetWindow").transform.position.x, 0, -10);
                        break;
                    case "yes":
                        GC_LevelManager.lvlManager.ResetGame();

                        Camera.main.transform.position = new Vector3(0, 0, -10);

                        break;
                    case "no":
                        Camera.main.transform.position = new Vector3(0, 0, -10);
                        break;
                    case "credits":
                        GC_LevelManager.lvlManager.ActiveLevel = "Credits";
                        break;

                }
            }
        }
    }

}
