/*
 * Each time it is enabled, shows the saved Pearls count from PlayerPrefs in this object's Text, or
 * 0 if none is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class PearlsCountLabel : MonoBehaviour {

    Text scoreLabel;

    // Use this for initialization

    void OnEnable() {
        RefreshPearls();
    }

    void RefreshPearls() {
        scoreLabel = GetComponent<Text>();
        int score = PlayerPrefs.GetInt("Pearls");
        scoreLabel.text = " " + score;
    }
}
