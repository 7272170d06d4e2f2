/*
 * When doOnEnable is set, each enable jumps the object to an offset start and slides it back to
 * its placed local position over about a third of a second.
 */
using UnityEngine;

public class Slide : MonoBehaviour {

    public bool doOnEnable;
    public Vector3 target;
    public Vector3 fromPos;
    float t;
    bool playing;

	// Use this for initialization
	void Awake () {
        // fromPos is entered as an offset from the placed position and becomes an absolute start
        // point here.
        fromPos = transform.localPosition + fromPos;
        target = transform.localPosition;
	}

    private void Update()
    {
        if (t <= 1 && playing)
        {
            t += Time.deltaTime * 3;
            transform.localPosition = Vector3.Lerp(fromPos, target, t);
            if (t >= 1)
            {
                t = 1;
                playing = false;
            }
        }
    }

    private void OnEnable()
    {
        if (doOnEnable)
        {
            transform.localPosition = fromPos;
            t = 0;
            playing = true;
        }
    }


}
