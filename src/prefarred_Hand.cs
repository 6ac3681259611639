/*
 * Toggles the preferred hand between 1 and 2, storing it in the level manager and in PlayerPrefs
 * under PrefHand. Each click flips the object 180 degrees about y and sets the handDir sprite to
 * match.
 */
using UnityEngine;

public class prefarred_Hand : MonoBehaviour {

	// Use this for initialization

    public Sprite left;
    public Sprite right;
	void Start () {
	
	}

    void Awake()
    {
        // A stored 1 starts the object mirrored with the right sprite. Any other value, including
        // 0 when the key is absent, keeps the scene's setup.
        if (PlayerPrefs.GetInt("PrefHand") == 1)
        {
            transform.Rotate(0, 180, 0);
            GameObject.Find("handDir").GetComponent<SpriteRenderer>().sprite = right;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseOver()
	{
        if (Input.GetMouseButtonDown(0))
        {                  
            if (PlayerPrefs.GetInt("PrefHand") == 1)
            {
                GC_LevelManager.lvlManager.PrefarredHand = 2;
                PlayerPrefs.SetInt("PrefHand", GC_LevelManager.lvlManager.PrefarredHand);
                transform.Rotate(0, 180, 0); 
                GameObject.Find("handDir").GetComponent<SpriteRenderer>().sprite = left;
            }
            else
            {
                GC_LevelManager.lvlManager.PrefarredHand = 1;
                PlayerPrefs.SetInt("PrefHand", GC_LevelManager.lvlManager.PrefarredHand);
                transform.Rotate(0, 180, 0); 
                GameObject.Find("handDir").GetComponent<SpriteRenderer>().sprite = right;
            }
         }

	}
}
