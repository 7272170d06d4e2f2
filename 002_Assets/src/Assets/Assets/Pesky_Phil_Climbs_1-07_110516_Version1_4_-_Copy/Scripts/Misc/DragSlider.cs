/*
 * Sets the slider and its label to the player's drag; nothing here writes slider changes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragSlider : MonoBehaviour {

	public Slider slider;
	public PlayerController player;
	public Text valueLabel;

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider>();
		slider.value = player.drag;
		valueLabel.text = "" + slider.value;
	}
}
