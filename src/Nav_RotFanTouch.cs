/*
 * Runs a fan while a finger holds it and reverses the fan on a swipe. Each physics step, a touch
 * that began on a 2D collider with this object's name becomes the tracked finger. That touch
 * switches on the air range child (collider, sprite and animator), starts the sound and turns the
 * blade child. The blade keeps turning while that finger stays still, and everything switches off
 * when it ends. A Lean Touch swipe that starts on the fan runs a coroutine that turns it half a
 * turn about Y, then mirrors the press child and negates the range's vRight.
 */
using UnityEngine;
using System.Collections;
using Lean;


public class Nav_RotFanTouch : MonoBehaviour {

	public float rotationSpeed = 200f;
	/// <summary>
	/// -5 has every bit set except bit 2, so the swipe raycast tests every layer but layer 2.
	/// </summary>
	public LayerMask LayerMask = -5;
	private bool touched;
	private bool rotated;
	private bool rotating;
	/// <summary>
	/// touchIndex is the touch tested this step; fingerIndex is the touch followed while the fan is
	/// held.
	/// </summary>
	private int touchIndex;
	private int fingerIndex;
	public float ForceMultiplier = 1;
	private Vector3 pressLocalPos;

	private GameObject fanRange;
	private GameObject fanBlade;
	private GameObject fanPress;

	void Start () {
		// Child order is fixed: 0 is the turning blade, 1 the press part, 2 the air range.
		fanPress= transform.GetChild(1).gameObject;
		pressLocalPos = fanPress.transform.localPosition;
		fanRange= transform.GetChild(2).gameObject;
		fanBlade= transform.GetChild(0).gameObject;




	}

	void FixedUpdate() {
		if (Time.timeScale == 0f) return;

		if(Input.touchCount > 0)
		{
			Ray ray = new Ray();
			RaycastHit2D hit = new RaycastHit2D();

			// The second touch is checked first, so if both touches begin in the same step only
			// index 1 is tested.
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

			// The match is by name, so another object with the same name also turns this fan on.
			if (hit && hit.collider.gameObject.name == this.name)
			{
				fingerIndex=touchIndex;
				touched=true;
				fanRange.GetComponent<BoxCollider2D>().enabled=true;
				fanRange.GetComponent<SpriteRenderer>().enabled =true;
				fanRange.GetComponent<Animator>().enabled =true;
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource> ().Play ();
				}
				// The 15 degree turn is per physics step, not scaled by time, so the spin rate
				// follows the fixed timestep.
				fanBlade.transform.Rotate(new Vector3(0, 0, 15));
			}
		}


		if(touched && fingerIndex < Input.touchCount)
		{
			Touch touch = Input.GetTouch(fingerIndex);
			if (touch.phase == TouchPhase.Stationary)
			{
				fanRange.GetComponent<BoxCollider2D>().enabled=true;
				fanBlade.transform.Rotate(new Vector3(0, 0, 15));
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource> ().Play ();
				}
			}
		}

		if (touched && (fingerIndex >= Input.touchCount || Input.touches[fingerIndex].phase == TouchPhase.Ended))
		{
			fanRange.GetComponent<BoxCollider2D>().enabled=false;
			fanRange.GetComponent<SpriteRenderer>().enabled =false;
			fanRange.GetComponent<Animator>().enabled =false;
			GetComponent<AudioSource> ().Stop ();
			touched=false;
		}

		if(touched)
		{
			// When touch 0 ends while two are down, the remaining touch becomes index 0 on the
			// next frame, so fingerIndex moves to follow it.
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

	protected virtual void OnEnable()
	{
		LeanTouch.OnFingerSwipe += OnFingerSwipe;
	}
	
	protected virtual void OnDisable()
	{
		LeanTouch.OnFingerSwipe -= OnFingerSwipe;
	}

	public void OnFingerSwipe(LeanFinger finger)
	{
		
		var ray = finger.GetStartRay();
		RaycastHit hit;
		
		// This is a 3D raycast, so the fan needs a 3D collider for swipes to reach it.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask))
		{
			if (hit.collider.gameObject == this.gameObject) {

				if (transform.eulerAngles.y == 0) 
				{
					StartCoroutine (RotateFan(180f));
				}
				//if y = 180f, rotate to 0 degrees
				else 
				{
					StartCoroutine (RotateFan (0f));
				}
			}
		}
	}

	private IEnumerator RotateFan (float toAngle)
	{

		while (rotating) yield return null;

		rotating = true;
		Vector3 currEuler = transform.eulerAngles;
		
		//0 to 180
		if (toAngle == 180f) 
		{
			// MoveTowards clamps at 180, so the loop ends exactly there; at rotationSpeed 200 the
			// half turn takes 180/200 = 0.9 s.
			while (currEuler.y < 180f) 
			{
				currEuler.y = Mathf.MoveTowards (currEuler.y, 180f, rotationSpeed * Time.deltaTime);
				transform.eulerAngles = currEuler;
				
				yield return new WaitForEndOfFrame ();
			}
			
		}
		
		//180 to 0
		else if (toAngle == 0f) 
		{
			while (currEuler.y > 0f) 
			{
				currEuler.y = Mathf.MoveTowards (currEuler.y, 0f, rotationSpeed * Time.deltaTime);
				transform.eulerAngles = currEuler;
				
				yield return new WaitForEndOfFrame ();
			}	
		}

		// Negating local z, for example 0.5 to -0.5, and storing it means the next swipe flips it
		// back.
		fanPress.transform.localPosition= 	new Vector3(pressLocalPos.x, pressLocalPos.y, -1f*pressLocalPos.z);
		pressLocalPos = fanPress.transform.localPosition;
		fanRange.GetComponent<Nav_AirRange> ().vRight *= -1f;
		rotating = false;


	}
}
