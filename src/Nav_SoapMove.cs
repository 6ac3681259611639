/*
 * Pushes a bubble that touches this object. While the last object tagged Bubble stays in contact,
 * each physics step adds (vRight, vUp) times Direction to its velocity.
 */
using UnityEngine;

public class Nav_SoapMove : MonoBehaviour {
	public float vUp;
	public float vRight;
	public float Direction;
	private bool onSoap;
	GameObject PIB;
	void Start () {
		onSoap = false;
	
	}
	
	void FixedUpdate () {
		if (onSoap) {
			if(PIB)
			{
			PIB.GetComponent<Rigidbody2D>().velocity += new Vector2(vRight, vUp)*Direction;
			
				}
		}
	}
	void OnCollisionEnter2D (Collision2D other)
	{
		if (other.gameObject.tag == "Bubble") {
			PIB=other.gameObject;
			onSoap = true;
		}
	}
	void OnCollisionExit2D (Collision2D other)
	{
		if (other.gameObject == PIB) {
			onSoap = false;
		}
	}
}
