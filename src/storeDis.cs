using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store tile for the destroy power-up: tinted while the balance is below the cost, and a
/// click buys one when coins allow.
/// </summary>
public class storeDis : MonoBehaviour
{
    int balance;
    int destroyCost = 300;
    Color color = new Color32(227, 200, 167, 255);
    Color colorWhite = new Color32(255, 255, 255, 255);


    // Use this for initialization
    void Start()
    {
        balance = PlayerPrefs.GetInt("Coins");

        // Tinted only while the balance is below the cost, as the purchase check below accepts an
        // equal balance.
        if (destroyCost > balance)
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


        // Only ever sets the tint, never clears it; reads stored coins every frame, so a purchase
        // on any store tile is seen.
        if (destroyCost > PlayerPrefs.GetInt("Coins"))
        {
            GetComponent<Renderer>().material.color = color;
        }

    }


    void OnMouseOver()
    {

        if (Input.GetMouseButtonDown(0))
        {
            // Re-reads coins on each click so a purchase on another store tile is seen before
            // spending.
            balance = PlayerPrefs.GetInt("Coins");


            //add destroy
            if (balance >= destroyCost)
            {
                int destroyCount = PlayerPrefs.GetInt("destroy");
                balance = balance - destroyCost;
                PlayerPrefs.SetInt("Coins", balance);
                // The assignment inside the call also updates destroyCount, so the label below
                // shows the new count.
                PlayerPrefs.SetInt("destroy", destroyCount = destroyCount + 1);

				GameObject.Find("numOfDes").GetComponent<TextMesh>().text = string.Empty + destroyCount;
				GameObject.Find("totalCoins").GetComponent<TextMesh>().text =  string.Empty + balance;



            }
     




        }



    }
}
