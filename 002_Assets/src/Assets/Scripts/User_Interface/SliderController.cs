/*
 * Keeps a UI slider's value in PlayerPrefs under the GameObject's name. It restores the value at
 * start and applies it to the audio mixer on load and on each change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

[ExecuteInEditMode]
public class SliderController : MonoBehaviour {

    Slider slider;
	public AudioMixer masterMixer;

    void Awake ()
    {
            slider = GetComponent<Slider>();
    }

    void Start ()
    {
        // On the first run, the slider's designer value is stored as the default.
        if (!PlayerPrefs.HasKey(transform.name))
        {
            PlayerPrefs.SetInt(transform.name, (int)slider.value);
        }
        slider.value = PlayerPrefs.GetInt(transform.name);
        ApplySettings(transform.name, (int)slider.value);
        // make sure the default fish is always purchased
        if (!PlayerPrefs.HasKey("Default Fish Purchased")) {
            PlayerPrefs.SetInt("Default Fish Purchased", 1);
        }
    }

    public void UpdateSlider ()
    {
        ApplySettings(transform.name, (int)slider.value);
        // Writes prefs to disk immediately on each change.
        PlayerPrefs.Save();
    }

    void ApplySettings(string prefName, int currentVal)
    {
        // Apply audio settings. These mixer values will impact the actual behaviour of the sound.
        if (prefName == "MusicVolume")
        {
                // Maps the slider value linearly: 0 gives -40, 5 gives -20 and 10 gives 0.
                masterMixer.SetFloat("VolumeMusic", currentVal*4-40);
        }

        if (prefName == "SFXVolume")
        {
                masterMixer.SetFloat("VolumeSFX", currentVal*4-40);
        }

        if (prefName == "SFXVolume")
        {
                masterMixer.SetFloat("VolumeSFX", currentVal*4-40);
        }


        PlayerPrefs.SetInt(transform.name, currentVal);
    }
}
