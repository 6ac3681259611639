/*
 * Gives a pogo bounce. Touching an object tagged HObject turns on the animator and starts a jump
 * that adds speed to the upward velocity every physics step for jumpDuration seconds. A coroutine
 * switches the animation off again 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class pogoJump : MonoBehaviour {

    //default value 0.8f
    private float jumpingTime;
    private bool animationOn;
    private bool jumped;
    public float speed;
    public float jumpDuration;
    private float timer;

    // Use this for initialization
    void Start () {
        jumpingTime = 0.8f;
        animationOn = false;
        jumped = false;
        timer = jumpDuration;
    }

    void FixedUpdate() {
        if(jumped) {
            timer -= Time.deltaTime;
            // keep adding upward velocity while the jump lasts
            GetComponent<Rigidbody2D>().velocity += new Vector2(0, speed);
            if (timer < 0) {
                timer = jumpDuration;
                jumped = false;
            }
        }
        
        if (animationOn) {
            StartCoroutine(StopJumpAnimation());
        }
    }

    void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "HObject") {
            Debug.Log("" + jumpingTime);
            GetComponent<Animator>().enabled = true;
            animationOn = true;
            jumped = true;
        }
    }

    IEnumerator StopJumpAnimation() {
        yield return new WaitForSeconds(0.4f);
        GetComponent<Animator>().enabled = false;
        animationOn = false;
    }
}
