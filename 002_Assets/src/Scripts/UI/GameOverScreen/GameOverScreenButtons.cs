/*
 * Handles the game-over screen's restart button. Update counts down a delay while the player's
 * game is over. Once the delay has run out, or when insta is true, OnRestartButtonClick hides this
 * screen, shows the home screen UI, resets the player, the chunk pooler and the camera, and plays
 * the click sound.
 */
using UnityEngine;

public class GameOverScreenButtons : MonoBehaviour
{
    public UISoundEffects uiSfx;
    public GameObject homeScreen, homeScreenUI, ingameUI;
    private ChunkPooler _chunkPooler;
    public CameraFollow cameraFollow;

    /// <summary>
    /// Found by tag on first use and cached, so the pooler must exist by the first restart.
    /// </summary>
    private ChunkPooler chunkPooler
    {
        get
        {
            if (_chunkPooler == null)
            {
                _chunkPooler = GameObject.FindGameObjectWithTag("ChunkPooler").GetComponent<ChunkPooler>();
            }
            return _chunkPooler;
        }
    }

    private float timeUntilCanRestart = 2f;

    void Start()
    {

    }

    void Update()
    {
        // The player's GameController is looked up again every frame.
        GameController gameController = GameObject.FindGameObjectWithTag("Player").GetComponent<GameController>();
        if (gameController.gameOver)
        {
            if (timeUntilCanRestart > 0)
            {
                timeUntilCanRestart -= Time.deltaTime;
            }
        }
    }

    public void OnRestartButtonClick(bool insta = false)
    {
        if (timeUntilCanRestart <= 0f || insta)
        {
            gameObject.SetActive(false);
            homeScreen.SetActive(true);
            homeScreenUI.SetActive(true);
            ingameUI.SetActive(false);
            // Later game-overs wait 1 second instead of the initial 2.
            timeUntilCanRestart = 1f;
            GameObject playerGameObj = GameObject.FindGameObjectWithTag("Player");
            PlayerResetter playerResetter = playerGameObj.GetComponent<PlayerResetter>();
            playerResetter.Restart();

            chunkPooler.Restart();
            uiSfx.PlayButtonClickSound();
            cameraFollow.ResetCameraPosition();
        }
    }

}
