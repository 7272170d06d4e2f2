/*
 * Runs the character-select store. The row of child characters moves along local z, and round(z /
 * snapDist) picks the selected index, which grows while the others shrink. Touch drags,
 * horizontal-axis nudges and an eased snap with drag momentum move the row. OpenStore turns off
 * the player's gameplay components and gravity. ContinueToGame saves the choice, turns them back
 * on and restarts the game, while a payments section fetches product data through an IAPClient and
 * logs it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GalraZo.Payments;

public class StoreController : MonoBehaviour
{
    public Slider swimSpeedSlider;
    public Slider jumpForceSlider;
    public Slider gravitySlider;
    public Slider dragSlider;

    AudioSource[] audioSources;
    AudioSource swipeSound;
    float swipeTimer;
    /// <summary>
    /// Starts at 0.1 s, so ContinueToGame refuses during the first tenth of a second; it counts
    /// down only while at or above zero.
    /// </summary>
    float continueTimer = 0.1f;

    float startTouchX;
    Vector3 startPos;

    TransformUtils tu;
    Transform scoreLabel;
    Text scoreText;
    public Text characterPrice;
    int[] characterPricePearls;

    public Transform[] characters;
    Spinner[] characterSpinner;
    public int characterSelected;
    public int characterSelectedPrev;
    public GameObject player;
    public GameObject playerShadow;
    int pearls;

    float prevZ;
    float zspeed;

    public bool clickedStartGameButton;
    float snapDist;

    bool canSwitch;
    float switchTimer;

    CharacterModelSetter characterModelSetter;

    public GameObject title;

    GameController game;

    float targetZPrev;
    float targetZ;

    // PAYMENTS
    private List<Product> _products;
    private IAPClient _iapClient;
    
    private void getPaymentsManager()
    {
        // Takes the first IAPClient found in the scene.
        _iapClient = (IAPClient)FindObjectsOfType(typeof(IAPClient))[0];
        if (_iapClient == null)
        {
            Debug.Log("getPaymentsManager() not found");
        }
    }

    public List<string> itemSKUs;

    public void queryProducts()
    {
        if (_iapClient == null)
        {
            getPaymentsManager();
        }
        foreach (string p in itemSKUs)
        {
            Debug.Log("PRODUCT: " + p);
        }
        // The response goes to onQueryProductResponse, which replaces _products with the converted
        // list.
        _iapClient.queryProducts(itemSKUs, new QueryProductsDelegate(onQueryProductResponse));
    }

    public void onQueryProductResponse(IAPProductsResponse response)
    {
        Debug.Log("onQueryProductResponse: " + response.getStatus());
        _products = Product.createFromIapProducts(response.getProducts());
        foreach (Product p in _products)
        {
            Debug.Log("onQueryProductResponse Product: " + p.sku);

        }
    }

    // END PAYMENTS

    // Use this for initialization
    void Start()
    {
        characterPricePearls = new int[5] {0,25,80,150,400};

        audioSources = GetComponents<AudioSource>();
        // The first AudioSource on this object is used as the swipe sound.
        swipeSound = audioSources[0];

        player = GameObject.FindGameObjectWithTag("Player");
        // Runs only after player is found, since it reads the player's components.
        OpenStore();

        characterModelSetter = player.GetComponent<CharacterModelSetter>();

        // The default character is marked as purchased on every store start.
        PlayerPrefs.SetInt("Default Fish Purchased", 1);

        // A missing key reads as 0, the first character.
        characterSelected = PlayerPrefs.GetInt("Character");

        snapDist = 3;

        pearls = PlayerPrefs.GetInt("Pearls");

        characters = new Transform[transform.childCount];
        characterSpinner = new Spinner[transform.childCount];

        
        tu = new TransformUtils();
        

        RefreshPearls();

        for (int i = 0; i < transform.childCount; i++)
        {
            characters[i] = transform.GetChild(i);
            characterSpinner[i] = characters[i].GetComponent<Spinner>();
        }

        // Moves the row along z by the saved index times snapDist, e.g. index 2 adds 2 × 3 = 6.
        transform.localPosition += new Vector3(0, 0, characterSelected*snapDist);
    }

    void RefreshPearls()
    {
        // Does nothing when no object is tagged ScoreText; otherwise it shows the saved pearl
        // count after a space.
        GameObject scoreObj = GameObject.FindGameObjectWithTag("ScoreText");
        if (scoreObj != null)
        {
            scoreLabel = scoreObj.transform;

            if (scoreLabel != null)
            {
                scoreText = scoreLabel.GetComponent<Text>();
            }

            pearls = PlayerPrefs.GetInt("Pearls");
            scoreText.text = " " + pearls;
        }
    }

    void UpdateSliders()
    {

        // characterSelected also indexes the player's characterModels; each slider gets one Flop
        // tuning value of that model.
        swimSpeedSlider.value = player.GetComponent<CharacterModelSetter>().characterModels[characterSelected].GetComponent<Flop>().swimSpeed;

        jumpForceSlider.value = player.GetComponent<CharacterModelSetter>().characterModels[characterSelected].GetComponent<Flop>().jumpForce;
        gravitySlider.value = player.GetComponent<CharacterModelSetter>().characterModels[characterSelected].GetComponent<Flop>().gravity;
        dragSlider.value = player.GetComponent<CharacterModelSetter>().characterModels[characterSelected].GetComponent<Flop>().drag;
    }

    // Update is called once per frame
    void Update()
    {
        if (swipeTimer >= 0)
        {
            swipeTimer -= Time.deltaTime;
        }

        if (continueTimer >= 0)
        {
            continueTimer -= Time.deltaTime;
        }

        // An axis past 0.5 nudges the row 0.6 of a slot (1.8 units), enough to change the rounded
        // slot: z 3 becomes 4.8, and round(1.6) = 2. The 0.2 s switchTimer then spaces the nudges.
        if (canSwitch)
        {
            canSwitch = false;

            switchTimer = 0.2f;

            if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.5f)
            {
                transform.localPosition += new Vector3(0, 0, snapDist * 0.6f * Mathf.Sign(Input.GetAxis("Horizontal")));
            }
        }
        else
        {
            if (switchTimer > 0)
            {
                switchTimer -= Time.deltaTime;
            }
            else
            {
                canSwitch = true;
            }
        }

        // While Jump is held this retries every frame; continueTimer decides whether it acts.
        if (Input.GetButton("Jump"))
        {
            ContinueToGame();
        }

        // Rounded before clamping, e.g. z = 4.4 gives round(1.47) = 1. Indices past either end are
        // clamped to 0 or the last character.
        characterSelected = (int)Mathf.Round(transform.localPosition.z/snapDist);
        if (characterSelected != characterSelectedPrev)
        {
            characterSelectedPrev = characterSelected;
        }
        if (characterSelected < 0)
        {
            characterSelected = 0;
        }
        if (characterSelected >= characterSpinner.Length)
        {
            characterSelected = characterSpinner.Length - 1;
        }

        // Grow and Shrink halve the gap to scale 2 or 1 each frame, so the selected character
        // eases toward 2 and the rest toward 1.
        for (int i = 0; i < characters.Length; i++)
        {
            characterSpinner[i].Spin(new Vector3(0, Time.deltaTime * 100, 0));
            if (i != characterSelected)
            {
                characterSpinner[i].Shrink();
            }
            else
            {
                characterSpinner[i].Grow();
            }
        }

        targetZPrev = targetZ;
        // targetZ is the nearest slot position. When it differs from last frame's, the row has
        // crossed into another slot, and the swipe sound plays at most once per 0.25 s.
        targetZ = Mathf.Round(transform.localPosition.z/ snapDist) * snapDist;

        if (targetZPrev != targetZ)
        {
            if (swipeTimer <= 0)
            {
                swipeSound.Play();
                swipeTimer = 0.25f;
            }
        }

        // While touched, prevZ is taken before the drag move, so zspeed holds this frame's z
        // change and is kept as momentum after release.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                startTouchX = Input.GetTouch(0).position.x;

                startPos = transform.localPosition;
            }

            prevZ = transform.localPosition.z;

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // z follows the drag from its start: 200 pixels to the right move the row 1 unit
                // toward negative z.
                transform.localPosition = startPos+new Vector3(0,0,-(Input.GetTouch(0).position.x - startTouchX)/200);
            }

            zspeed = transform.localPosition.z - prevZ;
        }
        else
        {
            // After release, targetZ is kept between the first and last slot before easing.
            if (targetZ < 0)
            {
                targetZ = 0;
            }
            if (targetZ >= (characters.Length-1) * snapDist)
            {
                targetZ = (characters.Length - 1) * snapDist;
            }

            // Closes 2·deltaTime of the gap to the slot each frame, plus momentum that decays by
            // 0.9 per frame.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + (targetZ - transform.localPosition.z)*Time.deltaTime*2 + zspeed);

            zspeed *= 0.9f;
        }
    }

    /// <summary>
    /// Not a Unity message; only reached from OnEnable.
    /// </summary>
    private void OnEnabled()
    {
        OpenStore();
    }

    public void OpenStore()
    {
        // Freezes play on the player while browsing; ContinueToGame re-enables the same four
        // components and gravity.
        player.GetComponent<PlayerController>().enabled = false;
        player.GetComponent<GameController>().enabled = false;
        player.GetComponent<WaterParticleCreator>().enabled = false;
        player.GetComponent<BubbleSpawner>().enabled = false;

        player.GetComponent<Rigidbody>().useGravity = false;
    }

    public bool ContinueToGame()
    {
        if (continueTimer <= 0)
        {
            continueTimer = 0.01f;
            PlayerPrefs.SetInt("Character", characterSelected);
            player.GetComponent<PlayerController>().enabled = true;
            player.GetComponent<GameController>().enabled = true;
            player.GetComponent<WaterParticleCreator>().enabled = true;
            player.GetComponent<BubbleSpawner>().enabled = true;

            player.GetComponent<Rigidbody>().useGravity = true;
            // Restart and the model refresh run after Character has been saved and the components
            // are enabled again.
            player.GetComponent<GameController>().Restart();
            characterModelSetter.RefreshModel();
            return true;
        }
        return false;
    }

    private void OnEnable()
    {
        // player is null on the first enable unless set in the Inspector, so Start calls OpenStore
        // itself in that case.
        RefreshPearls();
        if (player != null)
        {
            OnEnabled();
        }
    }
}
