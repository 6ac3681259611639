// The store's labels, buying power-ups, and coins for a watched advert.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the Store scene. Store builds the coin and count labels, three purchase tiles with their
/// own buying components, and a free-coins button with a sound. Each test seeds Coins and counts in
/// PlayerPrefs, opens the scene, steps once, then clicks and checks saved values, labels and tints.
/// </summary>
public class StoreTests : GameTest
{
    static void Store()
    {
        MainCam();
        With<Store>(Obj("store"));
        foreach (var label in new[] { "totalCoins", "numOfDes", "numOfdouble", "numOfmag" }) With<TextMesh>(Obj(label));
        With<storeDis>(With<SpriteRenderer>(Solid("buyDestroy", -3)).gameObject);
        With<storeMag>(With<SpriteRenderer>(Solid("buyMagnet", 0)).gameObject);
        With<storeDouble>(With<SpriteRenderer>(Solid("buyDouble", 3)).gameObject);
        // The audio source is added first; the test expects it to play after the advert.
        With<AudioSource>(Solid("freeCoins", 6)).gameObject.AddComponent<getMoreCoins>();
    }

    [Fact]
    public void LabelsShowWhatIsSaved()
    {
        PlayerPrefs.SetInt("Coins", 1200);
        PlayerPrefs.SetInt("destroy", 2);
        Open("Store", Store);
        Host.Step();
        // Counts never saved show as 0.
        Assert.Equal(new[] { "1200", "2", "0", "0" }, new[] { Text("totalCoins"), Text("numOfDes"), Text("numOfdouble"), Text("numOfmag") });
    }

    [Fact]
    public void TilesBuyWhileCoinsLastAndTintBelowTheirCost()
    {
        PlayerPrefs.SetInt("Coins", 1000);
        Open("Store", Store);
        Host.Step();
        // The tint the tiles take when their item is unaffordable.
        Color tinted = new Color32(227, 200, 167, 255);
        Assert.Equal(Color.white, Tint("buyDouble"));
        Assert.Equal(Color.white, Tint("buyMagnet"));
        Click(GameObject.Find("buyMagnet"));
        // Magnet costs 500: 1000 drops to 500 and one magnet is saved.
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("magnet"));
        Assert.Equal("1", Text("numOfmag"));
        Click(GameObject.Find("buyDestroy"));
        // Destroy leaves 200, so magnet, now unaffordable, is tinted.
        Assert.Equal(tinted, Tint("buyMagnet"));
        Assert.Equal("200", Text("totalCoins"));
        Assert.Equal("1", Text("numOfDes"));
        Click(GameObject.Find("buyDouble"));
        // Double is unaffordable at 200, so the click changes neither coins nor count.
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("double"));
    }

    [Fact]
    public void AWatchedAdvertPaysAThousandCoinsOnceOnTheCoinsLeft()
    {
        PlayerPrefs.SetInt("Coins", 1050);
        Open("Store", Store);
        Host.Step();
        Click(GameObject.Find("buyDouble"));
        Click(GameObject.Find("freeCoins"));
        Host.Steps(3);
        Assert.Equal(1, Host.AdvertsShown);
        // After one purchase and one watched advert the balance is back at 1050 in both the save
        // and the label.
        Assert.Equal(1050, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("1050", Text("totalCoins"));
        Assert.True(GameObject.Find("freeCoins").GetComponent<AudioSource>().isPlaying);
    }
}
