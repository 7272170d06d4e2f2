using UnityEngine;
using UnityEngine.UI;

public class ViewLabelAdjustedForPeeling : MonoBehaviour {

    public TiltHolographicEffect the;
    public int viewNumber;

    Text myText;

    // Use this for initialization
    void Start () {
        myText=GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // View index shifted by the current AdaptFOV, e.g. view 2 with -4 reads VIEW -2.
        myText.text ="VIEW " +(viewNumber + the.newAdaptFOVX);
	}
}
