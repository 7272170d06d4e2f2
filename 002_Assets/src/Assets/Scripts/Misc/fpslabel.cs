/*
 * Once a second, shows frames per second taken from the single current frame's duration rather
 * than an average; for example, 0.02 s gives 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class fpslabel : MonoBehaviour {

	Text label;
	float fps;
	float updateTimer;

	void Start() {
		label = GetComponent<Text>();
		fps = 0;
		updateTimer = 1;
	}

	void Update() {

		if (updateTimer <= 0) {
			fps = 1f / Time.deltaTime;
			label.text = "FPS: " + (int)fps;
			updateTimer = 1;
		} else {
			updateTimer -= Time.deltaTime;
		}

	}

}
