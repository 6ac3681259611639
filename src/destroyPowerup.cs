/*
 * Lets a touch remove one enemy while the level manager's destroy power-up is both activated and
 * usable. While any touch exists, every object tagged destroyRange is shown. A released touch that
 * hits an enemy destroys it, clears both flags and hides the markers again.
 */
using UnityEngine;

public class destroyPowerup : MonoBehaviour {

	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.touchCount > 0)
        {
            Ray ray = new Ray();
            RaycastHit2D hit = new RaycastHit2D();

            //in case for touching on the screen it clicks on the screen
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                hit = Physics2D.GetRayIntersection(ray);
            }


            if (GC_LevelManager.lvlManager.DestroyActivated && GC_LevelManager.lvlManager.CanUseDestroy)
            {
                GameObject[] gos = GameObject.FindGameObjectsWithTag("destroyRange");

                foreach (GameObject go in gos){
                    go.GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            if (hit && hit.collider.gameObject.tag == "enemy" && GC_LevelManager.lvlManager.DestroyActivated && GC_LevelManager.lvlManager.CanUseDestroy)
            {
                // With both flags cleared, later taps do nothing until the flags are set again.
                Destroy(hit.collider.gameObject);
                GC_LevelManager.lvlManager.DestroyActivated = false;
                GC_LevelManager.lvlManager.CanUseDestroy = false;
                GameObject[] gos = GameObject.FindGameObjectsWithTag("destroyRange");

                foreach (GameObject go in gos)
                {
                    go.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
	}
}
