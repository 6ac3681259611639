/*
 * When a level starts, shows an ad if the number after the first underscore is a multiple of 8,
 * for example Level_8 or Level_16. The ad appears only if one is ready right after initialization.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class showVideo : MonoBehaviour
{

    // Use this for initialization

    void Start()
    {
        int LevelNum;
        LevelNum = int.Parse(GC_LevelManager.lvlManager.ActiveLevel.Split('_')[1]);
            if (LevelNum % 8 == 0)
            {
            if (Advertisement.isSupported)
            {
                Advertisement.allowPrecache = true;
                Advertisement.Initialize("YOUR_GAME_ID", false);
            }
            else
            {
                Debug.Log("Platform not supported");
            }

            if (Advertisement.isReady())
            {
                print("eshtaa");
                Advertisement.Show();
            }
            }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
