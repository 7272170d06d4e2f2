/*
 * Shows the stored top score in this object's Text, refreshed on start and on each re-enable; a
 * missing key shows 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Text label = GetComponent<Text>();
		label.text = "" + PlayerPrefs.GetInt("HighScore0");
	}

	void OnEnable() {
		Text label = GetComponent<Text>();
		label.text = "" + PlayerPrefs.GetInt("HighScore0");
	}
}
