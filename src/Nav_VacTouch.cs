/*
 * Runs a vacuum while it is held. A press starting on it enables the collider on child 2, shows
 * the On sprite, and turns on the effect sprite and animator on child 0. Releasing the tracked
 * finger undoes these. Two AudioSources on the object give a running sound while held and a
 * switch-off sound on release.
 */
using UnityEngine;

public class Nav_VacTouch : MonoBehaviour {

	private bool touched;
	private int touchIndex;
	private int fingerIndex;
	public Sprite Off;
	public Sprite On;
	private GameObject vacRange;
	private GameObject vacEffect;
	private AudioSource onSound;
	private AudioSource offSound;
	
	void Start () {
		vacRange = transform.GetChild(2).gameObject;
		vacEffect= transform.GetChild(0).gameObject;
		// The order of the AudioSource components on the object decides which is the running sound
		// and which the switch-off sound.
		onSound = GetComponents<AudioSource> () [0];
		offSound = GetComponents<AudioSource> () [1];
		
		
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
				vacRange.GetComponent<BoxCollider2D>().enabled=true;
				// Stopping the switch-off sound first keeps the two clips from overlapping on a
				// quick re-press.
				if(offSound.isPlaying)
				{
					offSound.Stop();
				}
				if(!onSound.isPlaying)
				{
					onSound.Play();
				}
				gameObject.GetComponent<SpriteRenderer>().sprite = On;
				vacEffect.GetComponent<SpriteRenderer>().enabled=true;
				vacEffect.GetComponent<Animator>().enabled=true;
			}
		}
		if(touched && fingerIndex < Input.touchCount)
		{
			Touch touch = Input.GetTouch(fingerIndex);
			if (touch.phase == TouchPhase.Stationary 
			    || touch.phase == TouchPhase.Moved)
			{
				// Re-enabling every held step keeps the suction range active for as long as the
				// finger stays down.
				vacRange.GetComponent<BoxCollider2D>().enabled=true;
			}

		}
		
		if(touched)
		{
			if(fingerIndex >= Input.touchCount || Input.GetTouch(fingerIndex).phase == TouchPhase.Ended)
			{
				vacRange.GetComponent<BoxCollider2D>().enabled=false;
				gameObject.GetComponent<SpriteRenderer>().sprite = Off;
				onSound.Stop();
				offSound.Play();
				vacEffect.GetComponent<SpriteRenderer>().enabled=false;
				vacEffect.GetComponent<Animator>().enabled=false;
				touched=false;
			}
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
