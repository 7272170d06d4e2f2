/*
 * A touch button that, on click, adds its pearlsToPurchase amount straight to the saved Pearls
 * balance without a store transaction. It also stores the first IAPClient in the scene and has
 * handlers that log purchase, consume, connection and product-query results.
 */
using System.Collections.Generic;
using UnityEngine;
using GalraZo.Payments;

public class PurchaseXPearlsButton : TouchButton {
    public int pearlsToPurchase;
    IAPClient paymentsManager;

    public List<string> itemSKUs;

    

    
    #region MonoBehaviour Functions
    void Start() {
        // The IAPClient lookup runs before base.Start, and the scene must already contain an
        // IAPClient.
        paymentsManager = (IAPClient)UnityEngine.Object.FindObjectsOfType(typeof(IAPClient))[0];
        base.Start();
        
    }

    void OnEnable() {
    }

    void OnDisable() {
    }

    void Update() {
        base.Update();
    }
    

    #endregion


    public void queryProducts() {

    }

    void purchaseUpdate(IAPPurchasesResponse response) {
        Debug.Log("ExamplePurchase purchaseUpdate: " + response.getStatus().ToString());
    }

    void onConsumeRequestResponse(IAPResponseStatus response) {
        Debug.Log("ExamplePurchase onConsumeRequestResponse: " + response.ToString());
    }

    void onIAPClientConnectionSuccess() {
        Debug.Log("ExamplePurchase: onIAPClientConnectionSuccess");
    }

    void onIAPClientDisconnected() {
        Debug.Log("ExamplePurchase: onIAPClientDisconnected");
    }

    void queryProductsCallback(List<Product> products) {
        // Each product is written to the log as JSON through JsonUtility, which includes only the
        // fields it can serialize.
        foreach (Product product in products) {
            Debug.Log("ExamplePurchase: " + JsonUtility.ToJson(product));
        }
    }

    public override void OnClick() {

        base.OnClick(); // Keep this in child classes
        // If you need to override it and don't like how it works, just paste the code from this method here

        int pearls = PlayerPrefs.GetInt("Pearls");
        // e.g. a button with pearlsToPurchase 100 turns a saved 40 into 140.
        pearls += pearlsToPurchase;

        PlayerPrefs.SetInt("Pearls", pearls);
    }

    

}
