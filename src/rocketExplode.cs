using UnityEngine;

public class rocketExplode : MonoBehaviour {

	public GameObject explodeEffect;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.tag == "HObject") {
			Debug.Log ("okok");
			// The field is replaced by the new clone, so a later hit copies that clone.
			explodeEffect = Instantiate(explodeEffect, transform.position, Quaternion.identity) as GameObject;
		}
	}
}
