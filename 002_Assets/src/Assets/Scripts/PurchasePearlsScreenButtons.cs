/*
 * Runs the real-money pearl store screen through an IAPClient. A button click plays a sound and
 * swaps the buttons and label for a waiting screen; 1.5 s later it opens the purchase flow for SKU
 * "Pearls" plus the chosen amount. Results arrive through static IAPClient events, subscribed
 * while the screen is enabled. Each known pearl SKU is consumed, and a successful consume adds its
 * amount to the saved Pearls balance and restores the screen. Five seconds after a click, the
 * buttons return whatever the store has answered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using GalraZo;
using GalraZo.Payments;
using UnityEngine;
using UnityEngine.UI;


public class PurchasePearlsScreenButtons : MonoBehaviour {

    public GameObject pearlsLabelText;
    public GameObject homeScreenPearlsLabelText;

    public GameObject waitingScreen;

    public Transform purchasePearlsButtons;
    public UISoundEffects uiSfx;

    private IAPClient _iapClient;
    private List<IAPPurchase> _purchases;

    private bool connected;

    float waitingTimeoutTimer;

    float purchaseWindowTimer;
    int pearlsToPurchase;

    Queue<int> pearlsToAddQueue;

    /// <summary>
    /// Uses the first IAPClient that FindObjectsOfType returns, so the scene must contain one
    /// before this Start runs.
    /// </summary>
    void getIAPClient() {
        // auto-find an IAPClient component
        _iapClient = (IAPClient)UnityEngine.Object.FindObjectsOfType(typeof(IAPClient))[0];
        Debug.Log("getIAPClient() = " + _iapClient);
    }

    void Start() {
        pearlsToAddQueue = new Queue<int>();
        getIAPClient();
        _iapClient.startConnection();
    }


    void disconnect() {
        Debug.Log("IAP Client Disconnected");
        connected = false;

    }

    void connect() {
        Debug.Log("IAP Client Connected");
        connected = true;

    }

    void Update() {
        // The window opens on the frame the countdown drops below zero, and zeroing the timer
        // stops it from opening again.
        if (purchaseWindowTimer > 0) {
            purchaseWindowTimer -= Time.deltaTime;
            if (purchaseWindowTimer < 0) {
                purchaseWindowTimer = 0;
                OpenPurchaseWindow();
            }
        }

        // This runs alongside the purchase timer: 5 s after the click, the buttons and label
        // return and the waiting screen hides, whatever state the purchase is in.
        if (waitingTimeoutTimer > 0) {
            waitingTimeoutTimer -= Time.deltaTime;
            if (waitingTimeoutTimer <= 0) {
                purchasePearlsButtons.gameObject.SetActive(true);
                pearlsLabelText.gameObject.SetActive(true);
                waitingScreen.gameObject.SetActive(false);
            }
        }

        // Adds at most one queued amount per frame to the saved balance, without refreshing the
        // labels.
        if (pearlsToAddQueue.Count > 0) {
            int pearls = PlayerPrefs.GetInt("Pearls");
            int pearlsToAdd = pearlsToAddQueue.Dequeue();
            pearls += pearlsToAdd;
            Debug.Log("Dequeuing " + pearlsToAdd + " pearls");
            PlayerPrefs.SetInt("Pearls", pearls);
        }
    }

    void UpdatePearlsLabel() {

        // Both labels read the balance fresh from PlayerPrefs, so they match however the balance
        // was changed.
        pearlsLabelText.GetComponent<Text>().text = "You have " + PlayerPrefs.GetInt("Pearls") + " pearls\nHow many do you want to purchase?";
        homeScreenPearlsLabelText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("Pearls");
    }

    /// <summary>
    /// Handlers are added on enable and removed on disable, so results that arrive while this
    /// screen is disabled are not handled here.
    /// </summary>
    void OnEnable() {
        UpdatePearlsLabel();
        IAPClient.onPurchasesUpdatedEvent += purchaseUpdate;
        IAPClient.onIAPClientConnectionSuccessEvent += connect;
        IAPClient.IAPClientDisconnectedEvent += disconnect;
    }

    void OnDisable() {
        IAPClient.onPurchasesUpdatedEvent -= purchaseUpdate;
        IAPClient.onIAPClientConnectionSuccessEvent -= connect;
        IAPClient.IAPClientDisconnectedEvent -= disconnect;
    }

    void purchaseUpdate(IAPPurchasesResponse response) {
        

        // A cancelled purchase restores the buttons at once, without waiting for the timeout.
        if (response.getStatus() == IAPResponseStatus.USER_CANCELLED) {
            purchasePearlsButtons.gameObject.SetActive(true);
            pearlsLabelText.gameObject.SetActive(true);
            waitingScreen.gameObject.SetActive(false);
        }

        if (response.getStatus() == IAPResponseStatus.ITEM_ALREADY_OWNED) {
            Debug.Log("Already purchased!!!");
        }

        // Because ITEM_ALREADY_OWNED is treated like OK, a pearl pack still held by the store is
        // also consumed and credited here.
        if (response.getStatus() == IAPResponseStatus.OK || response.getStatus() == IAPResponseStatus.ITEM_ALREADY_OWNED) {

            if (response.getPurchaseList() != null) {

            List<IAPPurchase> purchaseList = response.getPurchaseList();
                for (int i = 0; i < purchaseList.Count; i++) {
                    string currentSKU = purchaseList[i].getSku();
                    // Each known SKU gets its own consume callback that carries its pearl amount;
                    // other SKUs in the list are skipped and not consumed.
                    if (currentSKU == "Pearls100") {
                        _iapClient.consumePurchase(currentSKU, onConsumeProductResponse100Pearls);
                    } else if (currentSKU == "Pearls500") {
                        _iapClient.consumePurchase(currentSKU, onConsumeProductResponse500Pearls);
                    } else if (currentSKU == "Pearls1000") {
                        _iapClient.consumePurchase(currentSKU, onConsumeProductResponse1000Pearls);
                    }
                }

                
            } else {
                Debug.Log("NOTHING PURCHASED!!!");
            }

        }

        UpdatePearlsLabel();
    }

    /// <summary>
    /// Pearls are credited only after the store answers the consume with OK; any other status adds
    /// nothing.
    /// </summary>
    public void onConsumeProductResponse100Pearls(IAPResponseStatus response) {
        if (response == IAPResponseStatus.OK) {
            addPearls(100);
        }
    }

    public void onConsumeProductResponse500Pearls(IAPResponseStatus response) {
        if (response == IAPResponseStatus.OK) {
            addPearls(500);
        }
    }

    public void onConsumeProductResponse1000Pearls(IAPResponseStatus response) {
        if (response == IAPResponseStatus.OK) {
            addPearls(1000);
        }
    }

    public void addPearls(int pearlsToAdd) {
        // With delayToAdd set to 1, pearls go straight into PlayerPrefs and the screen is
        // restored; with 0 they would be queued for Update to add later.
        int delayToAdd = 1;
        if (delayToAdd == 0) {
            pearlsToAddQueue.Enqueue(pearlsToAdd);
        }
        if (delayToAdd == 1) {
            // e.g. a saved balance of 250 plus a 500 pack stores 750.
            int pearls = PlayerPrefs.GetInt("Pearls");
            pearls += pearlsToAdd;
            PlayerPrefs.SetInt("Pearls", pearls);
            purchasePearlsButtons.gameObject.SetActive(true);
            pearlsLabelText.gameObject.SetActive(true);
            waitingScreen.gameObject.SetActive(false);
            UpdatePearlsLabel();
        }
    }

    public void onConsumeProductResponse(IAPResponseStatus response) {
    }

    /// <summary>
    /// The amount must match a store SKU suffix; e.g. 500 opens "Pearls500".
    /// </summary>
    public void OnPurchasePearlsButtonClick(int newPearlsToPurchase) {
        pearlsToPurchase = newPearlsToPurchase;
        // Start the following window after the click sound finishes
        waitingTimeoutTimer = 5;

        uiSfx.PlayPurchasePearlsSound();
        purchasePearlsButtons.gameObject.SetActive(false);
        pearlsLabelText.gameObject.SetActive(false);
        waitingScreen.gameObject.SetActive(true);
        purchaseWindowTimer = 1.5f;
    }

    void OpenPurchaseWindow() {
        _iapClient.startPurchase("Pearls" + pearlsToPurchase);
    }

    void updatePurchases() {

        Debug.Log("update purchases method called in home screen buttons");

    }


}
