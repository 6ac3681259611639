/*
 * Switches a hood on when a newly begun touch's ray hits an object with this object's name, and
 * keeps it on while that touch is held. Switching on enables the collider of the object named name
 * plus "Range", shows the On sprite and starts the name plus "Effect" sprite and animator. It also
 * plays the first AudioSource, and the name plus "Wings" object turns 15 degrees per held step.
 * When the tracked touch ends or is gone all of this is reversed and the second AudioSource plays.
 */
using UnityEngine;

public class Nav_Hood : MonoBehaviour {

    private AudioSource onSound;
    private AudioSource offSound;

    public Sprite Off, On;

    private bool touched = false;
    private int touchIndex;
    private int fingerIndex;


	// Use this for initialization
	void Start () 
	{
        // The first AudioSource is the switch-on sound and the second the switch-off sound, so the
        // object needs at least two.
        onSound = GetComponents<AudioSource>()[0];
        offSound = GetComponents<AudioSource>()[1];
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
        if (Time.timeScale == 0)
            return;

        if (Input.touchCount > 0 || touched)
        {
            Ray ray = new Ray();
            RaycastHit2D hit = new RaycastHit2D();

            if (Input.touchCount > 1 && Input.touches[1].phase == TouchPhase.Began)
            {

                Touch touch = Input.GetTouch(1);
                ray = Camera.main.ScreenPointToRay(touch.position);
                hit = Physics2D.GetRayIntersection(ray);
                touchIndex = 1;
            }

            else if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                Touch touch = Input.GetTouch(0);
                ray = Camera.main.ScreenPointToRay(touch.position);
                hit = Physics2D.GetRayIntersection(ray);
                touchIndex = 0;
            }

            if (hit && hit.collider.gameObject.name == name)
            {
                fingerIndex = touchIndex;
                touched = true;
                GameObject.Find(name + "Range").GetComponent<BoxCollider2D>().enabled = true;
                // Stopping the off sound first keeps both sounds from overlapping when the hood is
                // switched back on quickly.
                if (offSound.isPlaying)
                    offSound.Stop();
                if(!onSound.isPlaying)
                    onSound.Play();
                gameObject.GetComponent<SpriteRenderer>().sprite = On;
                GameObject.Find(name + "Effect").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find(name + "Effect").GetComponent<Animator>().enabled = true;

                GameObject.Find(name + "Wings").transform.Rotate(new Vector3(0, 0, 15));
            }

            if (touched && fingerIndex < Input.touchCount && (Input.GetTouch(fingerIndex).phase == TouchPhase.Stationary || Input.GetTouch(fingerIndex).phase == TouchPhase.Moved))
            {
                GameObject.Find(name + "Range").GetComponent<BoxCollider2D>().enabled = true;
                GameObject.Find(name + "Wings").transform.Rotate(new Vector3(0, 0, 15));
            }
            // A tracked index past the current touch count, such as 1 after the second finger
            // lifts, counts as a release.
            if (touched && (fingerIndex >= Input.touchCount || Input.GetTouch(fingerIndex).phase == TouchPhase.Ended))
            {
                GameObject.Find(name + "Range").GetComponent<BoxCollider2D>().enabled = false;
                gameObject.GetComponent<SpriteRenderer>().sprite = Off;
                onSound.Stop();
                offSound.Play();
                GameObject.Find(name + "Effect").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find(name + "Effect").GetComponent<Animator>().enabled = false;
                touched = false;
            }

            // fingerIndex is a position in Input.touches, not a finger ID. When touch 0 ends while
            // the hood follows touch 1, it becomes 0. A new touch 0 beside a stationary touch 1
            // keeps it at 1.
            if (touched && Input.touchCount > 1)
            {
                if (Input.touches[0].phase == TouchPhase.Ended)
                    fingerIndex = 0;

                if (Input.touches[0].phase == TouchPhase.Began && Input.touches[1].phase == TouchPhase.Stationary)
                    fingerIndex = 1;
            }


        }
	}
}
