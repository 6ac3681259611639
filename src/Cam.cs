/*
 * Moves the camera horizontally each frame, keeping its height. It eases toward a bubble if one
 * exists, otherwise toward the puppy, otherwise back toward the origin while the level is
 * unfinished. Once a bubble has appeared, swiping is switched off for the rest of the camera's
 * life. Before that, a one-finger drag pans the view, clamped between x 0 and the starting x.
 */
using UnityEngine;

public class Cam : MonoBehaviour {
    private GameObject target;
    private GameObject puppy;

    private Vector3 point;
    /// <summary>
    /// Starting camera position, used as the rightmost point a swipe may reach.
    /// </summary>
    private Vector3 maxCamPos;  // px limit single level
    private bool isScrollable;
    private bool swipeStarted;
    private Vector3 swipeStartPos;
    private Vector3 swipeEndPos;
    private Vector3 swipeDeltaPos;
    private float swipeStartTime;
    private float swipeEndTime;
    private float swipeDeltaTime;
    /// <summary>
    /// Viewport coordinate on both axes where the followed object is kept; 0.5 is the screen
    /// centre.
    /// </summary>
    private float dest;
    /// <summary>
    /// Smoothing time in seconds for SmoothDamp; velocity is its running state, shared by following
    /// and swiping.
    /// </summary>
    private float dampTime = 2f;
    private Vector3 velocity = Vector3.zero;

    private void Start() {
        dest = 0.5f;
        swipeStarted = false;
        isScrollable = true;
        maxCamPos = transform.position;
    }

    private void Update() {
        // follow the bubble if there is one, otherwise the puppy
        target = GameObject.FindWithTag("Bubble");
        puppy = GameObject.FindWithTag("Puppy");
        if (target) {
            isScrollable = false;
            point = GetComponent<Camera>().WorldToViewportPoint(target.transform.position);
            // Delta is the world offset between the target and the viewport centre at the target's
            // depth. Adding it to the camera would centre the target, and y is then reset so only
            // x moves.
            Vector3 delta = target.transform.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(dest, dest, point.z));
            Vector3 destination = transform.position + delta;
            destination.y = transform.position.y;
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
        else if (puppy) {
            point = GetComponent<Camera>().WorldToViewportPoint(puppy.transform.position);
            Vector3 delta = puppy.transform.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(dest, dest, point.z));
            Vector3 destination = transform.position + delta;
            destination.y = transform.position.y;
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        } else if (!GC_LevelManager.lvlManager.LevelCompleted) { // nothing to follow, return to the start
            // A replay snaps straight to x 0, y 0, keeping depth. Otherwise the camera eases back
            // so the world origin ends up centred.
            if (GC_LevelManager.lvlManager.LevelReplayed) {
                transform.position = new Vector3(0, 0, transform.position.z);
            }
            else {
                point = GetComponent<Camera>().WorldToViewportPoint(Vector2.zero);
                Vector3 delta = -GetComponent<Camera>().ViewportToWorldPoint(new Vector3(dest, dest, point.z));
                Vector3 destination = transform.position + delta;
                destination.y = transform.position.y;
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            }
        }

        // handles swipe stuff
        if (isScrollable) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    // Any new touch cancels the replay snap, so the return-to-start branch eases
                    // instead.
                    GC_LevelManager.lvlManager.LevelReplayed = false;
                    Vector2 touchPos = Input.GetTouch(0).position;
                    swipeStartPos = Camera.main.ScreenToWorldPoint(touchPos);
                    swipeStartTime = Time.time;
                    swipeStarted = true;
                }
            }



            if (swipeStarted) {
                if (Input.touchCount > 0) {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                        Vector2 touchPos = Input.GetTouch(0).position;
                        swipeEndPos = Camera.main.ScreenToWorldPoint(touchPos);
                        swipeEndTime = Time.time;
                        // Start minus end means dragging the finger left moves the camera right,
                        // so the world follows the finger.
                        swipeDeltaPos = swipeStartPos - swipeEndPos;
                        swipeDeltaTime = swipeEndTime - swipeStartTime;
                        Vector3 movementPos = transform.position + new Vector3(swipeDeltaPos.x, 0, 0);
                        // Smoothing time scales with how long ago the swipe anchor was set, so a
                        // quick drag responds almost at once.
                        transform.position = Vector3.SmoothDamp(transform.position, movementPos, ref velocity, dampTime * swipeDeltaTime);
                    }
                    else if (Input.GetTouch(0).phase == TouchPhase.Stationary) {
                        Vector2 touchPos = Input.GetTouch(0).position;
                        // A stationary finger resets the anchor, so the next movement is measured
                        // from where the finger rested.
                        swipeStartPos = Camera.main.ScreenToWorldPoint(touchPos);
                        swipeStartTime = Time.time;
                    }
                    else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                        swipeStarted = false;
                    }
                }
            }

            if (transform.position.x > maxCamPos.x) {
                transform.position = maxCamPos;
            }
            if (transform.position.x < 0) {
                transform.position = new Vector3( 0, maxCamPos.y, maxCamPos.z);
            }
        }

    }
}
