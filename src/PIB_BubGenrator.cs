using UnityEngine;

/// <summary>
/// Puppy bubble launcher: the first tap on it sends the puppy out in its bubble, one unit right and
/// half a unit up with a set velocity. Nothing happens while time is paused.
/// </summary>
public class PIB_BubGenrator : MonoBehaviour
{
    public GameObject PIBPrefab;
    public float initVerticalVel;
    public float initHorizontalVel;
    public bool isGenerated;

    void Update()
    {
        if (isGenerated || Time.timeScale == 0 || Input.touchCount <= 0)
            return;

        RaycastHit2D hit = new RaycastHit2D();
        if (Input.touchCount > 1 && Input.touches[1].phase == TouchPhase.Began)
            hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.GetTouch(1).position));
        else if (Input.touches[0].phase == TouchPhase.Began)
            hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.GetTouch(0).position));

        if (hit && hit.collider.gameObject.name == gameObject.name)
        {
            GameObject pib = Instantiate(PIBPrefab, new Vector2(transform.position.x + 1, transform.position.y + 0.5f), Quaternion.identity) as GameObject;
            pib.GetComponent<Rigidbody2D>().velocity = Vector2.up * initVerticalVel + Vector2.right * initHorizontalVel;
            isGenerated = true;
        }
    }
}
