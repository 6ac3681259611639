/*
 * While the mouse button is held over this object's collider, the object named after it plus
 * "Steam" has its collider, sprite and animator enabled. All three are disabled on button release
 * or when the pointer leaves.
 */
using UnityEngine;

public class Nav_CookerSteam : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            // The steam object is looked up by name on each call, so it must be active in the
            // scene for GameObject.Find to return it.
            GameObject.Find(name + "Steam").GetComponent<BoxCollider2D>().enabled = true;
            GameObject.Find(name + "Steam").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find(name + "Steam").GetComponent<Animator>().enabled = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            GameObject.Find(name + "Steam").GetComponent<BoxCollider2D>().enabled = false;
            GameObject.Find(name + "Steam").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find(name + "Steam").GetComponent<Animator>().enabled = false;
        }
    }
    void OnMouseExit()
    {
        GameObject.Find(name + "Steam").GetComponent<BoxCollider2D>().enabled = false;
        GameObject.Find(name + "Steam").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find(name + "Steam").GetComponent<Animator>().enabled = false;
    }
}
