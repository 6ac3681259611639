using UnityEngine;

public class creditsView : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseOver()
    {
        // GetMouseButton fires on every frame the button is held, so this runs repeatedly while it
        // is pressed.
        if (Input.GetMouseButton(0))
        {
            Camera.main.transform.position = new Vector3(40, 0, -10);
            GameObject.Find("OtherCredits").GetComponent<Animator>().enabled = true;
        }
    }
}
