/*
 * Pulls bones toward the object tagged Bubble. Update shows or hides the magnetRange collider and
 * sprite to follow the level manager's magnet flag. Every bone that enters the trigger is kept in
 * a list and moved toward the bubble each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class magnetRange : MonoBehaviour {
	Transform target;
	GameObject bubble;
	GameObject bone;
	public float smoothTime = .05f;
	float yVelocity;
	bool ActivateMagnet;
	 List<GameObject> bones = new List<GameObject>();
	float newPosition;
	float newPosition1;


	public void Update()
	{

		if (GC_LevelManager.lvlManager.MagnetActivated) {
			if(bubble != null && GameObject.Find("magnetRange"))
			{
				GameObject.Find ("magnetRange").GetComponent<CircleCollider2D> ().enabled = true;
				GameObject.Find ("magnetRange").GetComponent<SpriteRenderer> ().enabled = true;
			}	
		} else {
			GameObject.Find ("magnetRange").GetComponent<CircleCollider2D> ().enabled = false;
			GameObject.Find ("magnetRange").GetComponent<SpriteRenderer> ().enabled = false;
		}
		for (int i = 0;i < bones.Count;i++) {
			bone = bones[i];
			if (bone != null)
			{
				// Each bone moves at most 5 units per second. Destroyed bones stay in the list,
				// but they compare equal to null and are skipped.
				bone.transform.position = Vector2.MoveTowards(bone.transform.position,target.position,5 * Time.deltaTime);
			}
		}
	}

	// Use this for initialization
	void Start () {
		bubble = GameObject.FindGameObjectWithTag ("Bubble");
		target = bubble.transform;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "bone") {
			print ("bone name 1 "+other.gameObject.name);
			bone = other.gameObject;
			if(!bones.Contains(bone))
				bones.Add(bone);
		}
	}
}
