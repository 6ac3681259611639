/*
 * Squeezes soap out of a sponge. It works on the object named after this one plus "Soap", looked
 * up by name each time. While a finger that began on the sponge is held, the soap is shown with
 * its collider on and grows 0.03 per step, along y if onShelf or x otherwise, until it reaches
 * limit. Releasing sets squeezed, which after 4 s fades the soap out. The soap then goes back to
 * its starting scale, opaque and hidden, ready for the next press.
 */
using UnityEngine;

public class Nav_Sponge : MonoBehaviour {

	private bool touched;
	private int touchIndex;
	private int fingerIndex;

	public float limit;
	public bool onShelf;

	private bool squeezed;
	private bool faded;
	private float OpacityTimer;
	private float alpha;
	private Vector3 newScale;
	private Vector3 initScale;	

	void Start () {
		OpacityTimer= 4f;
		alpha=1f;
		// Captured once, so every reset returns to the authored size however far the soap grew.
		initScale = GameObject.Find (name+"Soap").transform.localScale;

	}

	void FixedUpdate () {
		if (Time.timeScale == 0f) return;

		if (squeezed) 
		{
			OpacityTimer-=Time.deltaTime;
			if (OpacityTimer<0)
			{
				// Alpha goes 0.8 after 4 s, then 0.6, 0.4, 0.2, about 0 and -0.2 at 0.1 s steps;
				// the -0.1 test below tolerates float error near zero, so the reset comes about
				// 4.5 s after release.
				alpha -= 0.2f;
				OpacityTimer = 0.1f;
			}

			if (alpha > -0.1) 
			{
				GameObject.Find (name + "Soap").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);
				// faded marks that a fade step ran, so the reset branch fires only once per
				// squeeze.
				faded = true;
			} 
			else if (faded) 
			{
				newScale = initScale;
				GameObject.Find(name+"Soap").transform.localScale = newScale;
				GameObject.Find (name + "Soap").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				GameObject.Find(name+"Soap").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find(name+"Soap").GetComponent<BoxCollider2D>().enabled = false;
				faded =false;
				squeezed=false;
				OpacityTimer= 4f;
				alpha=1f;
			}
		}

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
				// A new press stops a fade that is running and shows the soap opaque again.
				squeezed=false;
				OpacityTimer= 4f;
				alpha=1f;
				GameObject.Find (name + "Soap").GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
				// Starting from the current scale lets a new press keep growing soap that is still
				// visible.
				newScale = GameObject.Find(name+"Soap").transform.localScale;
				GameObject.Find(name+"Soap").GetComponent<BoxCollider2D>().enabled=true;
				GameObject.Find (name + "Soap").GetComponent<SpriteRenderer> ().enabled = true;

				if(onShelf)
				{
					if(newScale.y < limit)
					{
						// With limit 1 and scale 0.4, growth stops after 20 steps, about 0.4 s at
						// a 0.02 s step.
						newScale.y+=0.03f;
						GameObject.Find(name+"Soap").transform.localScale = newScale;
					}
				}
				else
				{
					if(newScale.x < limit)
					{
						newScale.x+=0.03f;
						GameObject.Find(name+"Soap").transform.localScale = newScale;
					}

				}
			}
		}
		if(touched && fingerIndex < Input.touchCount)
		{
			Touch touch = Input.GetTouch(fingerIndex);
			if (touch.phase == TouchPhase.Stationary 
			    || touch.phase == TouchPhase.Moved)
			{
				GameObject.Find(name+"Soap").GetComponent<BoxCollider2D>().enabled=true;
				if(onShelf)
				{
					if(newScale.y < limit)
					{
						newScale.y+=0.03f;
						GameObject.Find(name+"Soap").transform.localScale = newScale;
					}
				}
				else
				{
					if(newScale.x < limit)
					{
						newScale.x+=0.03f;
						GameObject.Find(name+"Soap").transform.localScale = newScale;
					}
					
				}

			}

		}

		if(touched)
		{
			if (fingerIndex >= Input.touchCount || Input.GetTouch(fingerIndex).phase == TouchPhase.Ended)
			{
				touched=false;
				// squeezed only starts the fade; the soap keeps its grown scale until the fade
				// resets it.
				squeezed=true;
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
