/*
 * Older touch-driven volume slider. A drag that starts on this object, when it is tagged settings,
 * stretches the child Slider bar and stores a 0 to 10 value in PlayerPrefs under the object's
 * name. Each change is also sent to the audio mixer.
 */
using UnityEngine;
using UnityEngine.Audio;

[ExecuteInEditMode]
public class SliderControllerDeprecated : MonoBehaviour {

    bool settingsControl;
    Vector3 lastPos;
    const string settings = "settings";
    float offset = 0;
    [Range(0, 10)]
    public float startValue;
    public int distanceControl = 1;
    Touch touch;
    RectTransform rect;
    float inc;
    public AudioMixer masterMixer;

    void Awake()
    {
        settingsControl = false;
        rect = transform.Find("Slider").GetComponent<RectTransform>();
        // One value step is a tenth of this object's width, so a width of 200 gives 20 units per
        // step.
        inc = GetComponent<RectTransform>().sizeDelta.x / 10;
    }

    void Start()
    {
        if (!PlayerPrefs.HasKey(transform.name))
        {
            PlayerPrefs.SetFloat(transform.name, startValue);
        }
        // A value of 10 fills the bar with offsetMax.x at 0, and 0 empties it; with inc of 20, a
        // value of 7 gives -60.
        rect.offsetMax = new Vector2((PlayerPrefs.GetFloat(transform.name) - 10) * inc, rect.offsetMax.y);
    }

    void Update()
    {

        if (Input.touchCount > 0)
        {

            touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    lastPos = touch.position;
                    RaycastHit hit;

                    if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit))
                    {

                        GameObject other = hit.transform.gameObject;
                        // If the raycast hits nothing, settingsControl keeps its previous value.
                        if (other == gameObject && other.tag == settings)
                        {
                            settingsControl = true;
                        }
                        else
                        {
                            settingsControl = false;
                        }
                    }
                    break;

                case TouchPhase.Moved:
                    if (settingsControl)
                    {
                        // distanceControl divides the drag, so 2 halves the sensitivity. The value
                        // moves by offset/inc, so a 10-unit offset with inc of 20 adds 0.5, and
                        // nothing clamps it to 0 to 10.
                        offset = touch.deltaPosition.x / distanceControl;

                        rect.offsetMax = new Vector2(rect.offsetMax.x + offset, rect.offsetMax.y);

                        float value = PlayerPrefs.GetFloat(transform.name) + offset / inc;

                        ApplySoundSettings(transform.name, value);

                        PlayerPrefs.SetFloat(transform.name, value);
                        PlayerPrefs.Save();

                        lastPos = touch.position;
                    }
                    break;
            }
        }
    }

    void ApplySoundSettings(string prefName, float currentVal)
    {
        if (prefName == "MusicVolume")
        {
            // Uses the same linear mapping as SliderController: 0 gives -40 and 10 gives 0.
            masterMixer.SetFloat("VolumeMusic", currentVal * 4 - 40);
            Debug.Log("VolumeMusic set to " + (currentVal * 4 - 40));
        }

        if (prefName == "SFXVolume")
        {
            masterMixer.SetFloat("VolumeSFX", currentVal * 4 - 40);
            Debug.Log("VolumeSFX set to " + (currentVal * 4 - 40));
        }


    }

}
