/*
 * Routes left clicks on the start menu by the name of the 2D collider under the cursor. Menu
 * entries change the level manager's active level, the quit prompt either exits or moves the
 * camera, and link objects open external pages.
 */
using UnityEngine;
using System.Collections.Generic; // Dictionary
using UnityEngine.UI;
public class Btn_StartMenu : MonoBehaviour
{
    static Dictionary<string, int> Line_amount;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The ray has zero direction, so it only tests the point under the cursor. The script
            // must sit on an object with a Camera component, because GetComponent<Camera>() does
            // the screen-to-world conversion.
            RaycastHit2D hit = Physics2D.Raycast(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit)
            {
                switch (hit.collider.gameObject.name)
                {
                    case "play":
                        GC_LevelManager.lvlManager.ActiveLevel = "Level_Menu";
                        break;
                    case "options":
                        GC_LevelManager.lvlManager.ActiveLevel = "Options";
                        break;
                    case "store":
                        GC_LevelManager.lvlManager.ActiveLevel = "Store";
                        break;
                    case "yes":
                        Application.Quit();
                        break;
                    case "no":
                        // Answering no moves the main camera to a fixed view at z -10 instead of
                        // quitting.
                        Camera.main.transform.position = new Vector3(.6f, .7f, -10f);
                        break;
                    case "Facebook":
                        Application.OpenURL("https://www.facebook.com/examplestudio");
                        break;
                    case "christmasIcon":
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.holidaygame");
                        break;
                    case "rate":
                        Application.OpenURL("http://android.examplestudio.example");
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
