/*
 * Touch button that steps the MeltetroCamera baseline by delta and keeps it a whole number of at
 * least 1. It saves the value under the PlayerPrefs key "Baseline" and shows it on a label.
 */
using UnityEngine;
using GalraZo;

public class DisparityAdjustButton : TouchButton {

	MeltetroCamera meltetroCam;
	public int delta;

	public GameObject baselineLabel;
	TextMesh baselineLabelText;

	// Use this for initialization
	void Start () {
		Debug.Log ("here in DisparityAdjustButton");
		baselineLabelText = baselineLabel.GetComponent<TextMesh>();
		base.Start();
		meltetroCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MeltetroCamera>();
	}

	public override void OnClick () {
		meltetroCam.BaselineScaling += delta;

		if(meltetroCam.BaselineScaling < 1) {
			meltetroCam.BaselineScaling = 1;
		}
    
		// Truncates toward zero: 2.7 plus 1 gives 3.7, which is stored as 3.
		meltetroCam.BaselineScaling = (int)meltetroCam.BaselineScaling;

		PlayerPrefs.SetInt("Baseline", (int)meltetroCam.BaselineScaling);
		PlayerPrefs.Save();

		baselineLabelText.text = "" + meltetroCam.BaselineScaling;
	}
}
