/*
 * Store tile for the double power-up at 1000 coins, tinted beige while stored coins are below the
 * cost. A click with enough coins, for example 1250, leaves 250, adds one double charge and
 * updates both labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class storeDouble : MonoBehaviour
{
    int balance;
    int doubleCost = 1000;
    Color color = new Color32(227, 200, 167, 255);
    Color colorWhite = new Color32(255, 255, 255, 255);


    // Use this for initialization
    void Start()
    {
        balance = PlayerPrefs.GetInt("Coins");

        if (doubleCost > balance)
        {
            GetComponent<Renderer>().material.color = color;
        }
        else
        {
            GetComponent<Renderer>().material.color = colorWhite;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Update only ever sets the tint; the white set in Start is not restored here.
        if (doubleCost > PlayerPrefs.GetInt("Coins"))
        {
            GetComponent<Renderer>().material.color = color;
        }

    }


    /// <summary>
    /// Pairing OnMouseOver with GetMouseButtonDown fires only for a press made while the cursor is
    /// over this tile's collider.
    /// </summary>
    void OnMouseOver()
    {

        if (Input.GetMouseButtonDown(0))
        {

            balance = PlayerPrefs.GetInt("Coins");



            //add double
            if (balance >= doubleCost)
            {
                int doubleCount = PlayerPrefs.GetInt("double");
                balance = balance - doubleCost;
                PlayerPrefs.SetInt("Coins", balance);
                PlayerPrefs.SetInt("double", doubleCount = doubleCount + 1);

                GameObject.Find("numOfdouble").GetComponent<TextMesh>().text = string.Empty + doubleCount;

                GameObject.Find("totalCoins").GetComponent<TextMesh>().text = string.Empty + balance;


            }


        }



    }
}
