/*
 * Ends a level when a bubble or the puppy touches the boy. The object that touched him is removed,
 * a celebration spawns just ahead of him, and his sprite is hidden. The shared level manager then
 * unlocks the next level and runs its transition coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoyCollider : MonoBehaviour {
    public GameObject Celebrate;
    private Vector3 pos;

	// Use this for initialization
	void Start () {
        // match the celebration scale to the ninja
        Celebrate.transform.localScale = transform.localScale;
        pos = new Vector3();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Puppy" || other.gameObject.tag == "Bubble") {
            // detach the level manager from the boy
            GameObject.Find("Level Manager").transform.parent = null;
            Destroy(other.gameObject);
            // placing the animation infront of the boy
            if (gameObject.transform.localScale.x == 2.5f) {
                pos = new Vector3(transform.position.x + 0.9f, transform.position.y, transform.position.z);
            }
            else {
                pos = new Vector3(transform.position.x + 0.845f, transform.position.y, transform.position.z);

            }
            Instantiate(Celebrate, pos, transform.rotation);

            // Hiding the ninja
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            // his collider goes too, so a later touch does not end the level again
            GetComponent<Collider2D>().enabled = false;

            //get reward
            GC_LevelManager.lvlManager.UnlockNextLevel(GC_LevelManager.lvlManager.ActiveLevel);
            StartCoroutine(GC_LevelManager.lvlManager.LoadTransitionMenu());
        }
    }
}
