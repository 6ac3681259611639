/*
 * Springs an item into place: Awake stores its scene position and moves it to FromPos, then Start
 * tweens it back over time seconds with spring easing.
 */
using UnityEngine;

public class ItemsAnim : MonoBehaviour {
	public Vector3 FromPos;
	public float time;
    private Vector3 initPos;
	// Use this for initialization
	void Awake () {
		initPos = transform.position;
		transform.position = FromPos;
	}
	void Start()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", initPos, "time", time, "easetype", iTween.EaseType.spring));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
