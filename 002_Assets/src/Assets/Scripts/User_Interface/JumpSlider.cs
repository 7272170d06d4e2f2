/*
 * Initialises this slider and its label from the player's current jump force when the scene
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpSlider : MonoBehaviour {

	public Slider slider;
	public PlayerController player;
	public Text valueLabel;

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider>();
		slider.value = player.jumpForce;
		valueLabel.text = "" + slider.value;
	}
}
