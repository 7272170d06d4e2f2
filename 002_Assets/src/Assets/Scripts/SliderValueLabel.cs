/*
 * Writes a passed slider's value into this object's Text component whenever GetValueFromSlider is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderValueLabel : MonoBehaviour {

    Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
	}

    public void GetValueFromSlider(Slider slider)
    {
        text.text = string.Empty + slider.value;
    }
}
