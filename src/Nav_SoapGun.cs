/*
 * Fires bubbles while a finger holds the gun. Touch detection matches the other tools. The first
 * hit on this object starts the sound and, if it was silent, spawns one bubble. After that, a
 * countdown emits another bubble every 0.3 s while the tracked touch is stationary. Each bubble
 * leaves beside the gun with a base velocity plus a random offset and is destroyed after 5 s.
 */
using UnityEngine;

public class Nav_SoapGun : MonoBehaviour {

	
	private float timerInterval = 0.3f;
	private float timer;
	private bool touched;
	private int touchIndex;
	private int fingerIndex;
	private float bubDirection = 2.5f;
	private float posOut = 0.5f;
	public GameObject bubblePrefab;
	public float rndXMin;
	public float rndXMax;
	public float rndYMin;
	public float rndYMax;
	private float rndX;
	private float rndY;	
	/// <summary>
	/// Read-only view of whether a finger is currently holding the gun.
	/// </summary>
	public bool Touched
	{
		get{return touched;}
	}
	
	void Start () {
		
		timer=timerInterval;
		
		// This is the quaternion's y component, which is non-zero when the gun is turned about Y,
		// so spawn side and horizontal speed are mirrored.
		if (transform.rotation.y != 0) 
		{
			bubDirection *= -1;
			posOut *=-1;
		}

	}

	void FixedUpdate () 
	{
		if (Time.timeScale == 0f) return;

		if(Input.touchCount > 0)
		{
			Ray ray = new Ray();
			RaycastHit2D hit = new RaycastHit2D();

			if (Input.touchCount > 1 && Input.touches[1].phase == TouchPhase.Began)
			{ //detecting touch1
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);
				hit = Physics2D.GetRayIntersection(ray);
				touchIndex=1;
			}
			
			else if (Input.touches[0].phase == TouchPhase.Began)
			{ //detecting touch0
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				hit = Physics2D.GetRayIntersection(ray);
				touchIndex=0;
			}





			if (hit && hit.collider.gameObject.name == this.name)
			{
				fingerIndex=touchIndex;
				touched=true;
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource> ().Play ();
					GameObject bubble = Instantiate(bubblePrefab, new Vector2(transform.position.x+posOut,transform.position.y), Quaternion.identity) as GameObject;
					rndX = Random.Range(rndXMin, rndXMax);
					rndY = Random.Range(rndYMin, rndYMax);
					// With rndX 0.2 and rndY 0.3, an unturned gun gives velocity (2.5+0.2,
					// 1.5+0.3) = (2.7, 1.8).
					bubble.GetComponent<Rigidbody2D>().velocity= new Vector2(bubDirection+rndX, 1.5f+rndY);
					Destroy(bubble, 5f);
				}
			}
		}
		if(touched && fingerIndex < Input.touchCount)
		{
			if (Input.GetTouch(fingerIndex).phase == TouchPhase.Stationary || Input.GetTouch(fingerIndex).phase == TouchPhase.Began)
			{
				// In FixedUpdate, deltaTime is the fixed step; at 0.02 s, about 15 steps pass
				// between bubbles.
				timer-=Time.deltaTime;
				if(timer<0)
				{
					timer = timerInterval;
					GameObject bubble = Instantiate(bubblePrefab, new Vector2(transform.position.x+posOut,transform.position.y), Quaternion.identity) as GameObject;
					rndX = Random.Range(rndXMin, rndXMax);
					rndY = Random.Range(rndYMin, rndYMax);
					bubble.GetComponent<Rigidbody2D>().velocity= new Vector2(bubDirection+rndX, 1.5f+rndY);
					Destroy(bubble, 5f);
				}
			}
		}

		if (touched && (fingerIndex >= Input.touchCount || Input.touches[fingerIndex].phase == TouchPhase.Ended))
		{

			GetComponent<AudioSource> ().Stop ();
			touched=false;
		}
		if(touched)
		{
			if (Input.touchCount > 1)
			{
				if (Input.touches[0].phase == TouchPhase.Ended)
				{
					fingerIndex=0;
				}
				if (Input.touches[0].phase == TouchPhase.Began && Input.touches[1].phase == TouchPhase.Stationary)
				{ 
					fingerIndex=1;
				}
			}
		}
	}
	
}
