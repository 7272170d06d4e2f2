/*
 * Handles the Escape key for a menu screen. It either reactivates the previous screens and hides
 * this one, or, when exitApp is set, quits the application half a second after the press.
 */
using UnityEngine;

public class MenuBackButton : MonoBehaviour {

    public GameObject[] previousScreen;
    public bool exitApp;

    float exitTimer = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (exitTimer > 0) {
            exitTimer -= Time.deltaTime;
            if (exitTimer <= 0) {
                Application.Quit();
            }
        }

		if (Input.GetKeyDown(KeyCode.Escape)) {
            if (exitApp) {
                // Only the first press starts the countdown; further presses while it runs are
                // ignored.
                if (exitTimer == 0) {
                    exitTimer = .5f;
                }
            } else {
                for (int i = 0; i < previousScreen.Length; i++) {
                    previousScreen[i].SetActive(true);
                }
                gameObject.SetActive(false);
            }
        }
	}
}
