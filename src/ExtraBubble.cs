/*
 * Launches an empty bubble when the player taps this object. A new touch is ray-cast into 2D
 * physics, and if it hits an object with this object's name, a bubble spawns one unit right and
 * half a unit up with a fixed velocity. Nothing happens while time is paused.
 */
using UnityEngine;

public class ExtraBubble : MonoBehaviour{
    public GameObject EmptyBubblePrefab;
    public float initVerticalVel;
    public float initHorizontalVel;
    private Vector2 initVelocity;

    void Start() {
        // compute the launch velocity only once
        initVelocity = Vector2.up * initVerticalVel + Vector2.right * initHorizontalVel;
    }

	// Update is called once per frame
	void Update() {
        if (Time.timeScale == 0 || Input.touchCount <= 0) {
            return;
        }
        // if touched, send out another bubble
        Ray ray = new Ray();
        RaycastHit2D hit = new RaycastHit2D();
        // A new second finger takes priority, so a tap made while another finger is held down
        // still counts; otherwise the first finger is checked.
        if (Input.touchCount > 1 && Input.touches[1].phase == TouchPhase.Began) {
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);
            hit = Physics2D.GetRayIntersection(ray);
        } else if (Input.touches[0].phase == TouchPhase.Began) {
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            hit = Physics2D.GetRayIntersection(ray);
        }
        if (hit && hit.collider.gameObject.name == gameObject.name) {
            GameObject bubble = Instantiate(EmptyBubblePrefab, new Vector2(transform.position.x + 1, transform.position.y + 0.5f), Quaternion.identity) as GameObject;
            bubble.GetComponent<Rigidbody2D>().velocity = initVelocity;
        }
    }
}
