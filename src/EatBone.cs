/*
 * Collects a bone: when a bubble or the puppy overlaps it, its audio clip plays at its position,
 * the level manager's bone count rises by one, and the bone is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class EatBone : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Bubble" || other.gameObject.tag == "Puppy") {
            AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
            GC_LevelManager.lvlManager.CurrBones++;
            Destroy(gameObject);
        }
    }
}
