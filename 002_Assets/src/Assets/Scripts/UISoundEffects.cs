/*
 * Plays UI sounds from the AudioSource components on this object, chosen by component order: the
 * first is the button click, the second the pearl purchase and the third the pearl spend.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISoundEffects : MonoBehaviour {

    AudioSource[] audioSources;
    // Use this for initialization
    void Start () {
        // At least three AudioSources are needed, in that order.
        audioSources = GetComponents<AudioSource>();
        buttonClickSound=audioSources[0];
        purchasePearlsSound=audioSources[1];
        spendPearlsSound=audioSources[2];
    }
    AudioSource buttonClickSound;

    AudioSource purchasePearlsSound;
    AudioSource spendPearlsSound;

    public void PlayButtonClickSound() {
        buttonClickSound.Play();
    }

    public void PlaySpendPearlsSound() {
        spendPearlsSound.Play();
    }

    public void PlayPurchasePearlsSound() {
        purchasePearlsSound.Play();
    }
}
