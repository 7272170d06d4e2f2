/*
 * Initialises this slider and its label from the player's gravity, shown as a positive value, so
 * -9.81 shows 9.81.
 */
using UnityEngine;
using UnityEngine.UI;

public class GravitySlider : MonoBehaviour {

	public Slider slider;
	public PlayerController player;
	public Text valueLabel;

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider>();
		slider.value = -player.gravity.y;
		valueLabel.text = "" + slider.value;
	}
}
