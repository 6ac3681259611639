using UnityEngine;

public class rePos : MonoBehaviour {
	public float x;
	public float y;
	public float z;

	public float xr;

	// Use this for initialization
	bool done;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Placement runs once, on the first Update rather than in Start, using the stored hand: xr
		// for right (1), x otherwise.
		if (!done) {
			if(PlayerPrefs.GetInt("PrefHand") == 1)
			{
				transform.position = Camera.main.ViewportToWorldPoint(new Vector3(xr,y,z));
			}
			else
			{
				transform.position = Camera.main.ViewportToWorldPoint(new Vector3(x,y,z));
			}
			done = true;

		}
	
	}
}
