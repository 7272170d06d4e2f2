/*
 * Logs the slider's value on each change, reading slider.value rather than the listener's
 * argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderTest : MonoBehaviour {

	public Slider slider;

	// Use this for initialization
	void Start () {
		slider.onValueChanged.AddListener((a) => PrintVal());
	}

	public void PrintVal () {
		Debug.Log(slider.value);
	}
}
