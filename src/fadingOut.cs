/*
 * Plays a white flash that fades out before the level is replayed, optionally preceded by a
 * character image. Start picks that character, so it must run before activateFlashWithchar. That
 * method shows the character and frame, hides them, then calls activateFlash, which fades alpha in
 * Update and replays after the given time.
 */
using UnityEngine;
using System.Collections;

public class fadingOut : MonoBehaviour {

    public float smoothTime = .3f;
    public float yVelocity = 1.0F;

    private SpriteRenderer spriteRenderer;
	private SpriteRenderer charSpriteRenderer;

    bool adamAcitvate;

    bool fadeWork;
	// Use this for initialization
	void Start () {
		int LevelNum;
		// For a name such as Level_4, Split('_')[1] is "4", so LevelNum is 4 and the even branch
		// is taken. A non-numeric suffix leaves LevelNum at 0, which is also even.
		int.TryParse (GC_LevelManager.lvlManager.ActiveLevel.Split('_') [1], out LevelNum);
		print ("evelNum "+LevelNum);
		if (LevelNum%2 == 0)
			charSpriteRenderer = GameObject.Find ("AdamSad").GetComponent<SpriteRenderer> ();
		else
			charSpriteRenderer = GameObject.Find ("Spout_sad").GetComponent<SpriteRenderer> ();
		spriteRenderer = GetComponent<SpriteRenderer>();
	
	}
	public void activateFlashWithchar()
	{
		GetComponent<AudioSource> ().Play ();
		StartCoroutine (WaitChar (1.5f));
	}
	public void activateFlash(float time)
	{
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = true;
        fadeWork = true;
        StartCoroutine(replay(time));
    }
    void Update()
    {
        if (fadeWork)
        {
            float alpha = Mathf.SmoothDamp(spriteRenderer.color.a, 0, ref yVelocity, smoothTime);
            spriteRenderer.color = new Color(1, 1, 1, alpha);
        }
    }
	IEnumerator WaitChar(float waitTime)
	{
		charSpriteRenderer.enabled = true;
		GameObject.Find ("frame").GetComponent<SpriteRenderer> ().enabled = true;
		yield return new WaitForSeconds(waitTime);
		charSpriteRenderer.enabled = false;
		GameObject.Find ("frame").GetComponent<SpriteRenderer> ().enabled = false;
		activateFlash (.2f);
	}
    IEnumerator replay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GC_LevelManager.lvlManager.ReplayLevel();
    }
   
}
