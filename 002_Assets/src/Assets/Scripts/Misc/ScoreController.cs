/*
 * Adds one point per second of play and shows it as "Score: n"; the label stays unchanged until
 * the first second has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour {

	Text scoreLabel;
	int score = 0;
	float scoreTimer = 1;

	void Start() {
		scoreLabel = GetComponent<Text>();
	}

	void Update() {
		// decrease
		if (scoreTimer > 0) {
			scoreTimer -= Time.deltaTime;
		} else {
			score += 1;
			scoreTimer = 1;
			scoreLabel.text = "Score: " + score;
		}
	}
}
