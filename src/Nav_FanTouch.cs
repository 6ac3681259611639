/*
 * Keeps a fan or cooker on for as long as the touch that began on its collider is held. Each
 * physics step raycasts a newly begun touch. A hit on an object with this name records the touch
 * index, enables the range child's collider, sprite and animator, and starts the sound. Held
 * touches keep the range collider on and spin the blade 15 degrees per step. When the tracked
 * touch ends or disappears, the range and sound switch off.
 */
using UnityEngine;

public class Nav_FanTouch : MonoBehaviour {
    private bool touched = false;
    private int touchIndex;
    private int fingerIndex;
    private GameObject fanRange, fanBlade;

    public bool isCooker;

	// Use this for initialization
	void Start () 
	{
        // Child order matters: child 2 is the range, child 0 the blade, which cookers do not have.
        fanRange = transform.GetChild(2).gameObject;
        if (!isCooker)
            fanBlade = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
        if (Time.timeScale == 0)
            return;

        // touched keeps this block running after the touch count drops to zero, so the release
        // branch can still switch the fan off.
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
                // fingerIndex is the touch index, not Touch.fingerId, so it must be remapped when the
                // other touch ends or starts.
                fingerIndex = touchIndex;
                touched = true;
                fanRange.GetComponent<BoxCollider2D>().enabled = true;
                fanRange.GetComponent<SpriteRenderer>().enabled = true;
                fanRange.GetComponent<Animator>().enabled = true;
                if(!GetComponent<AudioSource>().isPlaying)
                    GetComponent<AudioSource>().Play();

                if (!isCooker)
                    fanBlade.transform.Rotate(new Vector3(0, 0, 15));
            }

            if (touched && fingerIndex < Input.touchCount && (Input.GetTouch(fingerIndex).phase == TouchPhase.Stationary || Input.GetTouch(fingerIndex).phase == TouchPhase.Moved))
            {
                fanRange.GetComponent<BoxCollider2D>().enabled = true;

                if (!isCooker)
                    fanBlade.transform.Rotate(new Vector3(0, 0, 15));

                if (!GetComponent<AudioSource>().isPlaying)
                    GetComponent<AudioSource>().Play();
            }

            // With fingerIndex 1 and only one touch left, the index is out of range and counts as
            // a release.
            if (touched && (fingerIndex >= Input.touchCount || Input.touches[fingerIndex].phase == TouchPhase.Ended))
            {
                fanRange.GetComponent<BoxCollider2D>().enabled = false;
                fanRange.GetComponent<SpriteRenderer>().enabled = false;
                fanRange.GetComponent<Animator>().enabled = false;
                GetComponent<AudioSource>().Stop();
                touched = false;
            }

            if (touched && Input.touchCount > 1)
            {
                // This branch is reached only while the fan follows touch 1. When touch 0 ends,
                // the held finger becomes index 0 for later frames. A new touch 0 beside a
                // stationary touch 1 keeps the index at 1.
                if (Input.touches[0].phase == TouchPhase.Ended)
                    fingerIndex = 0;

                if (Input.touches[0].phase == TouchPhase.Began && Input.touches[1].phase == TouchPhase.Stationary)
                    fingerIndex = 1;
            }
        }
    }
}
