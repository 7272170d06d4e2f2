/*
 * On start, takes the Slider on this object, replacing any assigned one, sets it to the player's
 * moveSpeed and writes that value into the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwimSlider : MonoBehaviour {

    public Slider slider;
    public PlayerController player;
    public Text valueLabel;

	// Use this for initialization
	void Start () {
        slider =  GetComponent<Slider>();
        slider.value = player.moveSpeed;
        valueLabel.text = string.Empty + slider.value;
	}
}
