/*
 * Rewards watching a video ad with coins. A mouse press only sets a flag. The next Update shows an
 * ad if one is ready and clears the flag either way, and the result callback stores the outcome as
 * text.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class getMoreCoins : MonoBehaviour {

	// Use this for initialization
	string adResult;
	int balance;
    bool showAd;

	void Start () {
		adResult = string.Empty;
		balance = PlayerPrefs.GetInt ("Coins");	
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
	}
	
	void OnMouseDown()
	{
		
        showAd = true;
	
	}
	// Update is called once per frame
	void Update ()
    {
        if (showAd)
        {
            if (Advertisement.isReady())
            {
                print("eshtaa");
                var options = new ShowOptions();
                options.resultCallback = result =>
                {
                    Debug.Log(result.ToString());
                    adResult = result.ToString();
                };

                Advertisement.Show(null, options);
            }
            showAd = false;
        }
		// Once no ad is showing and the result was Finished, 1000 is added to the stored Coins
		// value. adResult is then cleared so each result pays only once.
		if (Advertisement.isShowing == false && adResult.Equals("Finished")) {
			GetComponent<AudioSource> ().Play ();
			balance = PlayerPrefs.GetInt("Coins") + 1000;
			PlayerPrefs.SetInt("Coins",balance);
			GameObject.Find("totalCoins").GetComponent<TextMesh> ().text = string.Empty + balance;
			adResult = string.Empty;
		}
	}
}
