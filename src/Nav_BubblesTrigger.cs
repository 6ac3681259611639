/*
 * Removes this object when a new touch hits a collider at its exact position, and passes its
 * velocity to any Bubble it overlaps. Touching an HObject, Adam or Puppy also removes it, and no
 * touches are handled while timeScale is 0.
 */
using UnityEngine;

public class Nav_BubblesTrigger : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
	
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Time.timeScale == 0)
            return;

        if (Input.touchCount > 0)
        {
            Ray ray = new Ray();
            RaycastHit2D hit = new RaycastHit2D();

            // A second touch that has just begun takes priority over the first; only touches in
            // their Began phase are tested.
            if (Input.touchCount > 1 && Input.touches[1].phase == TouchPhase.Began)
            {

                Touch touch = Input.GetTouch(1);
                ray = Camera.main.ScreenPointToRay(touch.position);
                hit = Physics2D.GetRayIntersection(ray);
            }

            else if (Input.touches[0].phase == TouchPhase.Began)
            {
                Touch touch = Input.GetTouch(0);
                ray = Camera.main.ScreenPointToRay(touch.position);
                hit = Physics2D.GetRayIntersection(ray);
            }


            if (hit)
                if (hit.collider.gameObject.transform.position == transform.position)
                    Destroy(gameObject);
        }
        
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bubble")
        {
            other.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
        }

        if (other.tag == "HObject"||other.tag=="Adam"||other.tag=="Puppy")
            Destroy(gameObject);
    }
}
