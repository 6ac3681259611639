/*
 * When this object enters a trigger tagged ground, it calls activateFlashWithchar on the fadingOut
 * component of the object named flash, then destroys itself.
 */
using UnityEngine;

public class Puppy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "ground") {
				GameObject.Find ("flash").GetComponent<fadingOut> ().activateFlashWithchar();
				Destroy (gameObject);
		}
	}
}
