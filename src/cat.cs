/*
 * Paces a cat back and forth, turning around every timerInterval seconds, and makes it leap when a
 * bubble touches it. While the cat is airborne its animator is off, which also stops it turning;
 * the animator comes back when the bubble leaves. Nothing moves or reacts unless timeScale is
 * exactly 1.
 */
using UnityEngine;

public class cat : MonoBehaviour {
    private int direction;
    public float timerInterval;
    private float timer;
    public int vUp;
    public int vRight;
    public Sprite jumping;
    private bool onGround;
    // Use this for initialization
    void Start () {
        direction = 1;
        // Overrides the inspector value, so each leg lasts 2 seconds.
        timerInterval = 2.0f;
        timer = timerInterval;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if(Time.timeScale != 1) {
            return;
        }

        if (other.gameObject.tag == "Bubble") {
            onGround = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.up * vUp + Vector2.right * vRight;
            GetComponent<SpriteRenderer>().sprite = jumping;
            GetComponent<Animator>().enabled = false;
            // Adding time delays the next turn by one frame's worth.
            timer += Time.deltaTime;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.tag == "Bubble") {
            GetComponent<Animator>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update () {
        if (Time.timeScale != 1) {
            return;
        }
        timer -= Time.deltaTime;

        // back and forth movement
        Vector2 pos = transform.position;
        // Moves 0.03 units every frame rather than per second.
        pos.x += direction * 0.03f;
        transform.position = pos;

        if (timer < 0 && GetComponent<Animator>().enabled) {
            timer = timerInterval;
            direction = -direction;
            Vector2 scale = transform.localScale;
            scale.x *= -1f;
            transform.localScale = scale;
        }
    }
}
