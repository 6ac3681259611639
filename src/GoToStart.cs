using UnityEngine;
using System.Collections;

/// <summary>
/// Splash screen: enables its animation after 1 second and loads Start_Menu 1.5 seconds later.
/// </summary>
public class GoToStart : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        StartCoroutine(openMain());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator openMain()
    {
        yield return new WaitForSeconds(1);
        GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Start_Menu");
    }
}
