/*
 * Backs a settings screen of integer preferences stored in PlayerPrefs. Start writes defaults for
 * missing keys and fills the three Text labels. The add and subtract handlers are called with a
 * preference name. They step the stored value by one within 1 to 10, push volume changes to the
 * audio mixer, save, refresh the labels and play a click.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingsScreenButtons : MonoBehaviour
{
    public UISoundEffects uiSfx;
    public AudioMixer masterMixer;

    public GameObject baselineLabel;
    public GameObject musicVolumeLabel;
    public GameObject SFXVolumeLabel;

    Text baselineLabelText;
    Text musicVolumeLabelText;
    Text SFXVolumeLabelText;

    // Use this for initialization
    void Start()
    {
        // Defaults are written only for missing keys, so values saved earlier survive, and the
        // later GetInt calls find every key set.
        if (!PlayerPrefs.HasKey("Baseline"))
        {
            PlayerPrefs.SetInt("Baseline", 4);
        }
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            PlayerPrefs.SetInt("MusicVolume", 10);
        }
        if (!PlayerPrefs.HasKey("SFXVolume"))
        {
            PlayerPrefs.SetInt("SFXVolume", 10);
        }

        // The store also sets this key when it starts.
        if (!PlayerPrefs.HasKey("Default Fish Purchased"))
        {
            PlayerPrefs.SetInt("Default Fish Purchased", 1);
        }

        baselineLabelText = baselineLabel.GetComponent<Text>();
        musicVolumeLabelText = musicVolumeLabel.GetComponent<Text>();
        SFXVolumeLabelText = SFXVolumeLabel.GetComponent<Text>();
        UpdateLabels();
    }

    public void OnPlayerPrefsAddButtonClick(string prefName)
    {
        int currentVal = PlayerPrefs.GetInt(prefName);
        currentVal++;
        // Keeps the value at most 10; a key that was never set reads as 0 and steps to 1.
        if (currentVal > 10)
        {
            currentVal = 10;
        }

        // The mixer gets the new level before it is saved; the Baseline preference has no mixer
        // effect.
        ApplySoundSettings(prefName, currentVal);

        PlayerPrefs.SetInt(prefName, currentVal);
        PlayerPrefs.Save();
        UpdateLabels();
        uiSfx.PlayButtonClickSound();
    }

    public void OnPlayerPrefsSubtractButtonClick(string prefName)
    {
        int currentVal = PlayerPrefs.GetInt(prefName);
        currentVal--;
        if (currentVal < 1)
        {
            currentVal = 1;
        }

        ApplySoundSettings(prefName, currentVal);

        PlayerPrefs.SetInt(prefName, currentVal);
        PlayerPrefs.Save();
        UpdateLabels();
        uiSfx.PlayButtonClickSound();
    }

    void ApplySoundSettings(string prefName, int currentVal)
    {
        if (prefName == "MusicVolume")
        {
            // Maps steps 1 to 10 onto mixer values from −36 to 0 in steps of 4, e.g. 10 → 0 and 5
            // → −20.
            masterMixer.SetFloat("VolumeMusic", currentVal*4 - 40);
            Debug.Log("VolumeMusic set to " + (currentVal * 4 - 40));
        }
        if (prefName == "SFXVolume")
        {
            masterMixer.SetFloat("VolumeSFX", currentVal * 4 - 40);
            Debug.Log("VolumeSFX set to " + (currentVal * 4 - 40));
        }
    }

    void UpdateLabels()
    {
        baselineLabelText.text = "" + PlayerPrefs.GetInt("Baseline");
        musicVolumeLabelText.text = "" + PlayerPrefs.GetInt("MusicVolume");
        SFXVolumeLabelText.text = "" + PlayerPrefs.GetInt("SFXVolume");
    }
}
