/*
 * A collectible that removes itself after timeInterval seconds, unless a Bubble-tagged collider
 * reaches it first; that collider plays its clip, adds one bone to the level manager and destroys
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TimedBone : MonoBehaviour
{
    public float timeInterval;


    // Use this for initialization
    void Start()
    {
        Destroy(this.gameObject, timeInterval);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bubble")
        {

            AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
            GC_LevelManager.lvlManager.CurrBones++;
            Destroy(gameObject);
        }
    }




}
