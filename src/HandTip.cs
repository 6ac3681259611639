/*
 * Fades out a hint hand once the player has acted, then shows it at a second hint. Each frame it
 * checks the PIB launcher's isGenerated flag and the Bubble Generator's Touched flag; either one
 * sets generated. The sprite's alpha then drops by 0.2 every 0.1 seconds. When alpha is -0.1 or
 * lower and Hint2 exists, the hand moves and rotates once and the Hint2 and silhouette animators
 * start. After 4 seconds the hand fades again in 0.15 steps.
 */
using UnityEngine;

public class HandTip : MonoBehaviour {
    private float OpacityTimer;
    private float handTimer;
    private float alpha, alphaHand;
    private bool generated, hint2Actv;

	// Use this for initialization
	void Start () 
    {
        OpacityTimer = 4;
        handTimer = 4;

        alpha = 1;
        alphaHand = 1;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (GameObject.Find("Pref_PIBLauncher").GetComponent<PIB_BubGenrator>().isGenerated && !generated)
        {
            OpacityTimer = 0.2f;
            generated = true;
            Destroy(GameObject.Find("Hint1"));
        }

        if (GameObject.Find("Bubble Generator") && GameObject.Find("Bubble Generator").GetComponent<Nav_SoapGun>().Touched && !generated)
        {
            OpacityTimer = 0.2f;
            generated = true;
        }

        if (generated)
            OpacityTimer -= Time.deltaTime;

        // From alpha 1, five steps reach 0 and a sixth reaches -0.2, which ends the first fade.
        if (OpacityTimer < 0)
        {
            alpha -= 0.2f;
            
            OpacityTimer = 0.1f;
        }
        
        if (alpha > -0.1)
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        else if (GameObject.Find("Hint2"))
        {
            handTimer -= Time.deltaTime;

            transform.position = new Vector3(-5.5f, -2.3f, 1);

            GameObject.Find("Hint2").transform.position = new Vector3(-5f, 1, 0);

            if (!hint2Actv)
            {
                transform.Rotate(new Vector3(0, 0, -104));
                hint2Actv = true;
            }
            GameObject.Find("Hint2").GetComponent<Animator>().enabled = true;
            GameObject.Find("Bubble Silhoutte").GetComponent<Animator>().enabled = true;
            GameObject.Find("Fan Silhoutte").GetComponent<Animator>().enabled = true;
            GameObject.Find("Blades Silhouette").GetComponent<Animator>().enabled = true;

            if (handTimer < 0)
            {
                alphaHand -= 0.15f;

                handTimer = 0.1f;
            }

            if (alphaHand > -0.1)
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaHand);
        }
	    
    }
}
