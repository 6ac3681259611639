/*
 * Fills four TextMesh labels once at start with saved counts: coins and the destroy, double and
 * magnet power-ups. A key that was never saved shows 0, and nothing refreshes the labels later.
 */
using UnityEngine;

public class Store : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find ("totalCoins").GetComponent<TextMesh>().text = ""+PlayerPrefs.GetInt("Coins");
		GameObject.Find ("numOfDes").GetComponent<TextMesh>().text = ""+PlayerPrefs.GetInt("destroy");
		GameObject.Find ("numOfdouble").GetComponent<TextMesh>().text = ""+ PlayerPrefs.GetInt("double");
		GameObject.Find ("numOfmag").GetComponent<TextMesh>().text = ""+ PlayerPrefs.GetInt("magnet");
	}
	public void demtIcons()
	{
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}
