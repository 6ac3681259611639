/*
 * Fires a missile on a repeating timer. Each missile appears one unit left and one up from the
 * launcher, tilted 20 degrees, moving straight up at initVerVelocity, and is destroyed after
 * destructionTime seconds.
 */
using UnityEngine;

public class RocketLauncher : MonoBehaviour {
    public GameObject bullet;
    // the initial vertical velocity of the bullet
    public float initVerVelocity;
    public float destructionTime;
    public float launchingTime;
    private float timerCounter;

    private GameObject missle;

    private void Start() {
        // Starting at half the interval makes the first missile fire after launchingTime / 2
        // seconds, e.g. 1.5 s for a 3 s interval.
        timerCounter = launchingTime / 2;
    }
    private void FixedUpdate() {
        timerCounter -= Time.deltaTime;
        if (timerCounter < 0) {
            // Create missle and set its rotation
            missle = Instantiate(bullet, new Vector2(transform.position.x - 1, transform.position.y + 1), Quaternion.identity) as GameObject;
            missle.transform.Rotate(0, 0, 20);

            missle.GetComponent<Rigidbody2D>().velocity = new Vector2(0, initVerVelocity);

            // Postpone the destruction of the bullet for a fixed period of time
            Destroy(missle, destructionTime);

            // Reset timer for the next missle
            timerCounter = launchingTime;
        }

    }
}
