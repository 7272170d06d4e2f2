/*
 * Collects pearls on trigger contact and needs a GameController and an AudioSource on the same
 * object.
 */
using UnityEngine;

public class CollectPearl : MonoBehaviour {

	private AudioSource[] audioSources;
	private AudioSource collectPearlSound;

	private GameController gameController;

	// Use this for initialization
	void Start () {
		audioSources = GetComponents<AudioSource>();
		gameController = GetComponent<GameController>();
		collectPearlSound = audioSources[0];
	}
	
	private void OnTriggerEnter(Collider col)
	{
		// Any object whose name contains "Pearl" counts; it is hidden rather than destroyed.
		if(col.gameObject.name.Contains("Pearl")) {
			col.gameObject.SetActive(false);
			collectPearlSound.Play();
			gameController.pearlsCollectedThisGame ++;
		}
	}
}
