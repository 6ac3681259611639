using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store tile for the magnet power-up, costing 500 coins; tinted while coins are below the cost.
/// </summary>
public class storeMag : MonoBehaviour
{
    int balance;
    int magnetCost = 500;
    Color color = new Color32(227, 200, 167, 255);
    Color colorWhite = new Color32(255, 255, 255, 255);


    // Use this for initialization
    void Start()
    {
        balance = PlayerPrefs.GetInt("Coins");

        if (magnetCost > balance)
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
        // Checks the stored coins, which a purchase on any tile lowers, and never restores white.
        if (magnetCost > PlayerPrefs.GetInt("Coins"))
        {
            GetComponent<Renderer>().material.color = color;
        }

    }


    void OnMouseOver()
    {

        if (Input.GetMouseButtonDown(0))
        {

            // Re-read so coins spent on other tiles are not counted twice.
            balance = PlayerPrefs.GetInt("Coins");


            //add magnet
            if (balance >= magnetCost)
            {
                int magCount = PlayerPrefs.GetInt("magnet");
                balance = balance - magnetCost;
                PlayerPrefs.SetInt("Coins", balance);
                // Stores the incremented count and keeps it in magCount for the label below.
                PlayerPrefs.SetInt("magnet", magCount = magCount + 1);

                GameObject.Find("numOfmag").GetComponent<TextMesh>().text = string.Empty + magCount;

               

                GameObject.Find("totalCoins").GetComponent<TextMesh>().text =  string.Empty + balance;


            }
        }
    }
}
