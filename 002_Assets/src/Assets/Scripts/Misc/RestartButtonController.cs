/*
 * Animates a button press. Each frame the button moves half the remaining way to its target;
 * onClick pushes it 0.2 back in local z, and once it arrives the target returns to the start.
 */
using UnityEngine;

public class RestartButtonController : MonoBehaviour {

	public string sceneName;
	private Vector3 localStartPos;
	private Vector3 targetPos;
	private bool isPressed;
	private bool isReturning;

	void Start () {
		localStartPos = transform.localPosition;
		targetPos = localStartPos;
	}

	void Update () {
		// Halving a 0.2 gap takes eight frames to fall under the 0.001 threshold.
		transform.localPosition += (targetPos - transform.localPosition) / 2f;
		if (isPressed) {
			if (Vector3.Distance(transform.localPosition, targetPos) < 0.001) {
				targetPos = localStartPos;
				isReturning = true;
			}
		}

		if (isReturning) {
			if (Vector3.Distance(transform.localPosition, targetPos) < 0.001) {
			}
		}
	}

	public void onClick() {
		targetPos = localStartPos + new Vector3(0, 0, 0.2f);
		isPressed = true;
	}
}
