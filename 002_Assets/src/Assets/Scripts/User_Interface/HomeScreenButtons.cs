/*
 * Runs the home screen. Update keeps the play and purchase buttons in step with the character
 * selected in the store. The click handlers switch between the home, settings, high score and
 * pearl purchase screens, and each plays a UI sound. Starting the game depends on the store's
 * answer.
 */
using UnityEngine;
using UnityEngine.UI;
using GalraZo;

public class HomeScreenButtons : MonoBehaviour {

	public UISoundEffects uiSfx;
	public Transform storeTransform;
	private GameController game;
	private StoreController store;
	public GameObject purchaseButton;
	public GameObject playButton;
	public GameObject homeScreen;
	public GameObject settingsScreen;
	public GameObject highScoresScreen;
	public GameObject gameOverScreen;
	public GameObject purchasePearlsScreen;
	public GameObject homeCanvas;
	private MeltetroCamera meltetroCam;
	public bool justUpdated = true;
	private Transform selectedCharacter;
	private Transform label;
	private PlayerResetter playerResetter;
	private GameObject player;
	public GameObject title;
	public GameObject storeObj;
	private float time = 0;

	void Start() {
		meltetroCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MeltetroCamera>();
		player = GameObject.FindGameObjectWithTag("Player");
		playerResetter = player.GetComponent<PlayerResetter>();
		store = storeTransform.GetComponent<StoreController>();
		game = GameObject.FindObjectOfType<GameController>();
	}

	// Update is called once per frame
	void Update () {
		if (time < 1) {
			time += Time.deltaTime;
		}
		// Refreshes when the selection changes, when justUpdated is set, or on every frame during
		// the first second after start.
		if (store.characters[store.characterSelected] != selectedCharacter || justUpdated || time < 1) {
			selectedCharacter = store.characters[store.characterSelected];
			PurchaseController pc = selectedCharacter.GetComponent<PurchaseController>();
			// A character that is not purchased and has a positive cost shows the purchase button
			// instead of play; a zero cost counts as owned.
			if (!pc.purchased && pc.costPearls > 0) {
				playButton.SetActive(false);
				purchaseButton.SetActive(true);
				// The button is clickable only when the stored pearls cover the cost, so 120
				// pearls allow a cost of 100.
				purchaseButton.GetComponent<Button>().interactable = (PlayerPrefs.GetInt("Pearls") >= pc.costPearls);
				// The cost text must be on the first child of the purchase button.
				Text costLabel = purchaseButton.transform.GetChild(0).GetComponent<Text>();
                costLabel.text = "" + pc.costPearls;
			} else {
				playButton.SetActive(true);
				purchaseButton.SetActive(false);
			}
			justUpdated = false;
		}
	}

	public void OnStartGameButtonClick() {
		uiSfx.PlayButtonClickSound();
		// Screens switch only when the store allows continuing; otherwise the click just plays its
		// sound.
		if (store.ContinueToGame()) {
			// go to game
			homeCanvas.SetActive(false);
			homeScreen.SetActive(false);
			game.StartTutorial();
		}
	}

	public void OnSettingsButtonClick() {
		uiSfx.PlayButtonClickSound();
		settingsScreen.SetActive(true);
		homeScreen.SetActive(false);
		title.SetActive(false);
	}

	public void OnHighscoreButtonClick() {
		highScoresScreen.SetActive(true);
		homeScreen.SetActive(false);
		title.SetActive(false);
		uiSfx.PlayButtonClickSound();
	}

	public void OnOpenPurchasePearlsScreenButtonClick () {
		purchasePearlsScreen.SetActive(true);
		homeScreen.SetActive(false);
		title.SetActive(false);
		uiSfx.PlayButtonClickSound();
	}

	public void OnPurchaseCharacterButtonClick() {
		uiSfx.PlaySpendPearlsSound();
		PurchaseController pc = store.characters[store.characterSelected].GetComponent<PurchaseController>();
		pc.Purchase();
		// Forces the next Update to re-evaluate the buttons, because the selected character itself
		// has not changed.
		justUpdated = true;
	}

	public void OnBackButtonClick() {
		// Hides every sub-screen at once, so one handler serves every back button.
		settingsScreen.SetActive(false);
		highScoresScreen.SetActive(false);
		gameOverScreen.SetActive(false);
		purchasePearlsScreen.SetActive(false);
		homeScreen.SetActive(true);
		uiSfx.PlayButtonClickSound();
	}
}
