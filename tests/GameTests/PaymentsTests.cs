/*
 * Exercises the in-app purchase flow as the game's screens see it. Connection events are reported
 * through console output, and product queries are answered on the following frame. Pearl purchases
 * cancel, credit or wait out a timeout, depending on whether IAPFragment is set to paying and
 * whether an earlier purchase is still unconsumed. Log captures what each step writes to the
 * console.
 */
using System.Collections.Generic;
using System.Reflection;
using com.meltetro.client.purchase;
using GalraZo.Payments;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaymentsTests : SceneTest
{
    void OpenPurchaseScreen()
    {
        scene.Home.OnOpenPurchasePearlsScreenButtonClick();
        Host.Frame();
    }

    void BuyPearls()
    {
        scene.PurchasePearls.OnPurchasePearlsButtonClick(100);
        // 1.6 seconds covers the waiting screen of an attempt, after which the purchase buttons
        // return.
        Host.Seconds(1.6f);
    }

    [Fact]
    public void ConnectionReachesTheSubscribersAndDisconnectToo()
    {
        string log = Log(OpenPurchaseScreen);
        Assert.Contains("IAP Client Connected", log);
        Assert.Contains("IAP Client Disconnected", Log(scene.IAP.disconnect));

        // Back on the home screen, starting a connection finds no listener for the success event.
        scene.Home.OnBackButtonClick();
        Assert.Contains("No subscribers to onIAPClientConnectionSuccessEvent", Log(scene.IAP.startConnection));
    }

    [Fact]
    public void ProductQueryAnswersTheCatalogueProductsOnTheNextUpdate()
    {
        OpenPurchaseScreen();
        scene.Store.itemSKUs = new List<string> { "Pearls100", "Unknown", "Pearls1000" };
        scene.Store.queryProducts();
        // _products is private, so it is read by reflection; it stays null until the answer
        // arrives on the next frame.
        FieldInfo products = typeof(StoreController).GetField("_products", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Null(products.GetValue(scene.Store));

        Host.Frame();
        var answer = (List<Product>)products.GetValue(scene.Store);
        // The unknown SKU is dropped, and the known ones keep their requested order.
        Assert.Equal(new[] { "Pearls100", "Pearls1000" }, answer.ConvertAll(p => p.sku));
        Assert.Equal("1000 Pearls", answer[1].name);
        Assert.Equal("A chest of pearls", answer[1].description);
        Assert.Equal("$6.99", answer[1].price);
    }

    [Fact]
    public void BuyingPearlsUnpaidCancelsAndPaidAddsThem()
    {
        OpenPurchaseScreen();
        scene.PurchasePearls.OnPurchasePearlsButtonClick(100);
        Host.Frame();
        Assert.False(scene.PurchasePearlsButtons.activeSelf);
        Assert.True(scene.WaitingScreen.activeSelf);
        Assert.True(scene.Sounds.GetComponents<AudioSource>()[1].isPlaying);

        Host.Seconds(1.6f);
        Assert.True(scene.PurchasePearlsButtons.activeSelf);
        Assert.False(scene.WaitingScreen.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Pearls"));

        IAPFragment.SetPaying(true);
        BuyPearls();
        Host.Frame();
        Assert.Equal(100, PlayerPrefs.GetInt("Pearls"));
        Assert.Equal("You have 100 pearls\nHow many do you want to purchase?", scene.PurchasePearlsLabel.text);
        Assert.Equal("100", scene.PearlsLabel.text);
        Assert.True(scene.PurchasePearlsButtons.activeSelf);
    }

    [Fact]
    public void APurchaseStillOwnedAnswersAlreadyOwnedAndWaitsOutTheTimeout()
    {
        OpenPurchaseScreen();
        IAPFragment.SetPaying(true);
        scene.Home.OnBackButtonClick();
        // Buying while the purchase screen is closed leaves a purchase that is recorded but not
        // credited.
        scene.IAP.startPurchase("Pearls100");
        Assert.Equal("Pearls100", scene.IAP.purchases[0].getSku());

        OpenPurchaseScreen();
        string log = Log(BuyPearls);
        Assert.Contains("Already purchased!!!", log);
        Assert.Equal(0, PlayerPrefs.GetInt("Pearls"));
        Assert.False(scene.PurchasePearlsButtons.activeSelf);
        // The already-owned answer keeps the buttons hidden until the 3.5-second wait ends.
        Host.Seconds(3.5f);
        Assert.True(scene.PurchasePearlsButtons.activeSelf);

        // Querying purchases with the screen open credits the owned purchase on the next frame.
        scene.IAP.queryPurchases();
        Assert.Equal("Pearls100", scene.IAP.purchases[0].getSku());
        Host.Frame();
        Assert.Equal(100, PlayerPrefs.GetInt("Pearls"));
    }

    [Fact]
    public void ConsumingAPurchaseNotOwnedFails()
    {
        OpenPurchaseScreen();
        // Starting from OK shows that the callback ran and reported FAILED.
        IAPResponseStatus status = IAPResponseStatus.OK;
        scene.IAP.consumePurchase("Pearls500", s => status = s);
        Host.Frame();
        Assert.Equal(IAPResponseStatus.FAILED, status);
        Assert.Equal(0, PlayerPrefs.GetInt("Pearls"));
    }
}
