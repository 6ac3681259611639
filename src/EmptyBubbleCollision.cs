/*
 * When this empty bubble's trigger meets an object tagged Puppy or Bubble, both are removed and a
 * pibPrefab instance spawns where the other object was. An HObject only removes this bubble.
 */
using UnityEngine;

public class EmptyBubbleCollision : MonoBehaviour {
    public GameObject pibPrefab;
    private GameObject PIB;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Puppy" || col.gameObject.tag == "Bubble")
        {
            Destroy(col.gameObject);
            PIB = Instantiate(pibPrefab, new Vector2(col.transform.position.x, col.transform.position.y), Quaternion.identity) as GameObject;
            // Destroy takes effect at the end of the frame, so col's Rigidbody2D can still be
            // read. The spawn's x velocity sums both bodies' x values and its y is this bubble's:
            // other x 2 with this (1, 3) gives (3, 3).
            PIB.GetComponent<Rigidbody2D>().velocity = new Vector2(col.GetComponent<Rigidbody2D>().velocity.x + GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y);
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "HObject")
            Destroy(gameObject);
    }
}
