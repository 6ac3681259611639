using UnityEngine;

public class Nav_AirRange : MonoBehaviour {

    public float vUp;
    public float vRight;
    public float Direction;

    // Use this for initialization
	void Start () 
	{
	    
	}
	
	// Update is called once per frame
	void Update () 
	{
	    
	}

    /// <summary>
    /// One-shot gust: the first bubble gets the push and the collider is then disabled so no
    /// further push happens.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bubble")
        {
            other.GetComponent<Rigidbody2D>().velocity += new Vector2(vRight, vUp)*Direction;
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
