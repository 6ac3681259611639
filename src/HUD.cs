using UnityEngine;

public class HUD : MonoBehaviour {

	// Use this for initialization
	GameObject pauseButton;
	public Sprite collectedBone;
	float hudBones =0;
	public GameObject[] emptyBones;
	int nCollectedBones=0;
	void Start () {
		pauseButton = GameObject.Find("pause");
	}
	
	// Update is called once per frame
	void Update () {
		// Fills at most one bone slot per frame until the count matches CurrBones; emptyBones must
		// hold at least as many slots as bones can be collected.
		if(nCollectedBones < GC_LevelManager.lvlManager.CurrBones){
			emptyBones[nCollectedBones].GetComponent<SpriteRenderer>().sprite = collectedBone;
			nCollectedBones++;

		}
	}
}
