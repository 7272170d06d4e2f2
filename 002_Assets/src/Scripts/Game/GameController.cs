/*
 * Runs one round for the player object. Update waits for the first touch, then sets gravity from
 * usesGravity, enables the bubbles and the swoosh effect, and counts play time. The first
 * collision with anything lacking a NonGameOverCollider, unless invincible is set, ends the round.
 * Ending the round records the score, banks the pearls in PlayerPrefs, swaps to the game-over
 * screen and marks the fish model, and two seconds later shows the high-score label if it was
 * earned. Restart returns to the home-screen state, and StartTutorial runs a one-time paused
 * tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    private AudioSource[] audioSources;
    private AudioSource gameOverSound, newHighScoreSound;

    public GameObject newHighScoreLabel;

    private float highScoreTimer = 2f;

    public bool invincible = false, vibrateOnDeath = false;

    public int pearls, startingPearls, pearlsCollectedThisGame;

    public bool gameOver = false, gameStarted, usesGravity = false;

    private Rigidbody rb;

    public GameObject inGameScreen, gameOverScreen, scoreLabel, homeScreen;

    private bool isNewHighScore = false;

    private BubbleSpawner bubbleSpawner;

    public float timePlayed = 0f;

    public Transform bonesPrefab;

    public bool tutorial = false;
    public GameObject tutorialScreen;
    public GameObject pauseBtn;
    public Text tutorialText;
    string[] tutTexts = { "Tap anywhere!", "Great! Again!", "Just keep tapping!" };

    void Start()
    {
        audioSources = GetComponents<AudioSource>();
        // Needs at least seven AudioSources on this object; indices 5 and 6 are the game-over and
        // high-score sounds.
        gameOverSound = audioSources[5];
        newHighScoreSound = audioSources[6];

        bubbleSpawner = GetComponent<BubbleSpawner>();
        // Bubbles stay off until the first touch starts the game.
        bubbleSpawner.enabled = false;

        rb = GetComponent<Rigidbody>();

        // GetInt returns 0 when the key is missing, so a first run starts with no pearls.
        pearls = PlayerPrefs.GetInt("Pearls");
        startingPearls = pearls;
        pearlsCollectedThisGame = 0;
    }

    void Update()
    {
        // The label check fires once, in the frame the countdown crosses zero; after that the
        // timer is negative and stops updating until a new high score resets it.
        if (gameOver && highScoreTimer >= 0f)
        {
            highScoreTimer -= Time.deltaTime;
            if (highScoreTimer <= 0f)
            {
                if (isNewHighScore)
                {
                    newHighScoreSound.Play();
                    newHighScoreLabel.SetActive(true);
                }
            }
        }
        if (!gameStarted)
        {
            if (Input.touchCount > 0)
            {
                // Only a touch in its Began phase starts the game; keyboard input does not.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    gameStarted = true;
                    // Gravity is applied only at start, using usesGravity.
                    rb.useGravity = usesGravity;
                    OnGameStart();
                }
            }
        }
        if (gameStarted)
        {
            timePlayed += Time.deltaTime;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (!invincible)
        {
            // Anything carrying a NonGameOverCollider component is ignored.
            if (!col.transform.GetComponent<NonGameOverCollider>())
            {
                // The gameOver guard makes only the first fatal collision count.
                if (!gameOver)
                {
                    newHighScoreLabel.SetActive(false);
                    transform.GetComponent<BubbleSpawner>().enabled = false;
                    scoreLabel.GetComponent<Text>().text = "Score: " + pearlsCollectedThisGame;

                    HighScores highScores = new HighScores();
                    highScores.Load();
                    isNewHighScore = false;
                    // The check runs before AddEntry, so the new score is not compared against
                    // itself.
                    if (highScores.BeatsHighestScore(pearlsCollectedThisGame))
                    {
                        isNewHighScore = true;
                        highScoreTimer = 2f;
                    }
                    gameOverSound.Play();

                    highScores.AddEntry("name", pearlsCollectedThisGame);
                    highScores.Save();

                    // OnGameEnd zeroes pearlsCollectedThisGame, so the score label and the
                    // high-score entry must be written before this call.
                    OnGameEnd();
                    gameOver = true;
                    gameOverScreen.SetActive(true);
                    inGameScreen.SetActive(false);
                    // Assumes a Flop child whose RedX and RightEye are assigned.
                    Flop flop = GetComponentInChildren<Flop>();
                    flop.RightEye.SetActive(false);
                    flop.RedX.SetActive(true);
                }
            }
        }
    }

    void OnGameStart()
    {
        bubbleSpawner.enabled = true;
        GetComponent<CharacterModelSetter>().characterModel.GetComponent<WaterSwoosh>().enabled = true;
    }

    void OnGameEnd()
    {
        bubbleSpawner.enabled = false;
        // The banked total is the start value plus this round's pearls: 40 at start plus 7
        // collected saves 47.
        PlayerPrefs.SetInt("Pearls", startingPearls + pearlsCollectedThisGame);
        pearls = startingPearls + pearlsCollectedThisGame;
        pearlsCollectedThisGame = 0;
        GetComponent<CharacterModelSetter>().characterModel.GetComponent<WaterSwoosh>().enabled = false;

        GetComponent<PlayerController>().riding = null;    // stop riding birds
    }

    public void Restart()
    {
        timePlayed = 0;
        gameOver = false;
        gameStarted = false;
        gameOverScreen.SetActive(false);
        homeScreen.SetActive(true);
        // Reloads the banked total so the next round adds to the saved value.
        startingPearls = PlayerPrefs.GetInt("Pearls");
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public void StartTutorial()
    {
        // The flag is saved before the routine starts, so the tutorial runs at most once per
        // stored preferences.
        if (!PlayerPrefs.HasKey("SawTutorial"))
        {
            PlayerPrefs.SetInt("SawTutorial", 1);
            // Started by name, so renaming TutorialRoutine breaks this call.
            StartCoroutine("TutorialRoutine");
        }
    }

    IEnumerator TutorialRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        pauseBtn.SetActive(false);

        int tries = 0;
        int totalTaps = 3;

        while (tries < totalTaps)
        {
            // The modulo keeps the index in range if totalTaps exceeds the three texts.
            tutorialText.text = tutTexts[tries % tutTexts.Length];

            // The pause does not stop WaitUntil, which checks every frame, but the WaitForSeconds
            // calls use scaled time and so only count after timeScale is back to 1.
            Time.timeScale = 0f;
            tutorialScreen.SetActive(true);
            // Any touch or the space key continues.
            yield return new WaitUntil(() => Input.touches.Length > 0 || Input.GetKeyDown(KeyCode.Space));
            Time.timeScale = 1f;
            tutorialScreen.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            tries++;
        }

        pauseBtn.SetActive(true);
    }
}
