/*
 * Waits one second, then on the Jump button or any new touch resets the player and the level
 * chunks and opens the store's character select.
 */
using UnityEngine;

public class RestartGameButton : MonoBehaviour {

	private PlayerResetter playerResetter;
	public GameObject store;
	private float timeUntilCanRestart = 1;
	private ChunkPooler chunkPooler;
	private GameObject player;
	public GameObject title;

	void Awake() {
		player = GameObject.FindGameObjectWithTag("Player");
		playerResetter = player.GetComponent<PlayerResetter>();
		chunkPooler = GameObject.FindGameObjectWithTag("ChunkPooler").GetComponent<ChunkPooler>();
	}

	void Update() {
		if (timeUntilCanRestart <= 0) {
			// GetButton stays true while the button is held, so holding Jump restarts again each
			// time the one-second cooldown runs out.
			if (Input.GetButton("Jump")) {
				GoToCharacterSelect();
			} else {
				for (int i = 0; i < Input.touchCount; i++) {
					if (Input.GetTouch(i).phase == TouchPhase.Began) {
						GoToCharacterSelect();
					}
				}
			}
		} else {
			timeUntilCanRestart -= Time.deltaTime;
		}
	}

	public void GoToCharacterSelect() {
		// Restarting the cooldown keeps a held input from firing again on the next frame.
		timeUntilCanRestart = 1;

		// Looks the player up again rather than reusing the one found in Awake.
		player = GameObject.FindGameObjectWithTag("Player");
		playerResetter = player.GetComponent<PlayerResetter>();
		playerResetter.Restart();
		chunkPooler.Restart();

		store.SetActive(true);
		TransformUtils tutils = new TransformUtils();
		tutils.GetChildByName("StoreController", store.transform).GetComponent<StoreController>().OpenStore();
	}
}
