using UnityEngine;
using System.Collections;

public class GoBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnMouseOver()
	{
		// Only a click over this collider counts; returning from Credits waits half a second
		// before switching to Options.
		if(Input.GetMouseButtonDown(0))
		{
            if (GC_LevelManager.lvlManager.ActiveLevel == "Credits")
                StartCoroutine(LoadOptions());
            else
		         GC_LevelManager.lvlManager.LoadStartMenu();
		}
        
        // The click also resumes a paused game, so leaving a paused level never keeps time frozen.
        if (Input.GetMouseButtonDown(0) && Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
	}

    IEnumerator LoadOptions()
    {
        yield return new WaitForSeconds(.5f);
        GC_LevelManager.lvlManager.ActiveLevel = "Options";
    }
}
