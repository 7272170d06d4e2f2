/*
 * At start, loads the saved baseline into the MeltetroCamera (4 if none is saved) and shows it on
 * this TextMesh.
 */
using UnityEngine;
using GalraZo;

public class DisparityLabel : MonoBehaviour {

	MeltetroCamera meltetroCam;

	TextMesh label;

	// Use this for initialization
	void Start () {
		meltetroCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MeltetroCamera>();
		meltetroCam.BaselineScaling = PlayerPrefs.GetInt("Baseline", 4);
	
		label = GetComponent<TextMesh>();
		label.text = "" + meltetroCam.BaselineScaling;
	}
}
