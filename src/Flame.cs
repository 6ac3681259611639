/*
 * Repeatedly shows the sprite and enables the 2D collider for onTimer seconds, then hides and
 * disables both for offTimer seconds, using two coroutines that start each other.
 */
using UnityEngine;
using System.Collections;

public class Flame : MonoBehaviour {

	public float onTimer, offTimer;

	// Use this for initialization
	void Start () {
		StartCoroutine (switchOn ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator switchOn() {
		GetComponent<SpriteRenderer> ().enabled = true;
		GetComponent<BoxCollider2D> ().enabled = true;
		yield return new WaitForSeconds (onTimer);
		// Each phase starts the next one just before it finishes, so only one of the two
		// coroutines is running at any moment.
		StartCoroutine (switchOff ());
	}

	IEnumerator switchOff() {
		GetComponent<SpriteRenderer> ().enabled = false;
		GetComponent<BoxCollider2D> ().enabled = false;
		yield return new WaitForSeconds (offTimer);
		StartCoroutine (switchOn ());
	}
}
