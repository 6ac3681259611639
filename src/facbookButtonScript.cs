using UnityEngine;

public class facbookButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Opens the page only on the frame the button is pressed, not while the pointer stays over it.
	/// </summary>
	void OnMouseOver()
	{
		if(Input.GetMouseButtonDown(0))
		{
		Application.OpenURL ("https://www.facebook.com/examplecommunity");
		}
	}
}
