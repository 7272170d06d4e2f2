/*
 * Debug label that, after a one-second wait, refreshes every tenth of a second. Depending on
 * labelToShow it shows sensor yaw and recorded jumps, or the adapt-FOV value; the ytilt choice
 * writes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiltLabel : MonoBehaviour {

	public enum LabelToShow {
		xtilt,
		ytilt,
		adaptFOV
	}

	Text label;
	float updateTimer;
	public LabelToShow labelToShow;
	public TiltHolographicEffect the;

	void Start() {
		label = GetComponent<Text>();
		updateTimer = 1;
	}

	void Update() {
		float tilt = Input.acceleration.x + Input.acceleration.z;

		if (updateTimer <= 0) {
			if (labelToShow == LabelToShow.xtilt) {
				// DeltaAngle gives the shortest signed turn from the sensor yaw to the initial
				// shift, so a sensor yaw of 350 and an initial shift of 10 give 20.
				label.text = "\nsensor-y: " + SensorHelper.rotation.eulerAngles.y + "\nsensor-y0: " + the.initialCameraShift.eulerAngles.y + "\ndelta-y: " + Mathf.DeltaAngle(SensorHelper.rotation.eulerAngles.y, the.initialCameraShift.eulerAngles.y) + "\nADAPT-FOV " + the.newAdaptFOVX;
				label.text += "\nLeft Jumps: ";
				for (int i = 0; i < the.leftJumps.Count; i++) {
					// Each jump is followed by a comma, including the last.
					label.text += "" + the.leftJumps[i] + ", ";
				}
				label.text += "\nRight Jumps: ";
				for (int i = 0; i < the.rightJumps.Count; i++) {
					label.text += "" + the.rightJumps[i] + ", ";
				}
			}
			if (labelToShow == LabelToShow.adaptFOV) {
				GalraZo.MeltetroStateDecorators decs = GalraZo.MeltetroDisplay.Instance.Decorators;
				label.text = "Adapt FOV: " + decs.AdaptFOV.x;
			}
			updateTimer = 0.1f;
		} else {
			updateTimer -= Time.deltaTime;
		}

	}

}
