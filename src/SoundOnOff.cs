/*
 * Shows and toggles the level manager's global mute flag. On wake the sprite is set to match the
 * stored state, and each left click over the object flips both the flag and the sprite.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {

	// Use this for initialization
    public Sprite soundOn;
    public Sprite soundOff;
	void Start () {
        
	}

    void Awake()
    {
        if (GC_LevelManager.lvlManager.IsMuted)
        {
            GetComponent<SpriteRenderer>().sprite = soundOff;
        }
    }
	
	
	void OnMouseOver()
	{
		if(Input.GetMouseButtonDown(0))
		{
		   if(!GC_LevelManager.lvlManager.IsMuted)
		   {
                GC_LevelManager.lvlManager.IsMuted = true;
                GetComponent<SpriteRenderer>().sprite = soundOff;
		   }
		   else
		   {
                GC_LevelManager.lvlManager.IsMuted = false;
                GetComponent<SpriteRenderer>().sprite = soundOn;
		   }
		}
	}
}
