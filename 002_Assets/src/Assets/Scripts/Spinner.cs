/*
 * Rotates this transform by spinSpeed every frame. Other code can also spin the first child model
 * or ease the scale toward 2 or 1.
 */
using UnityEngine;

public class Spinner : MonoBehaviour {

    public Vector3 spinSpeed;

    Transform model;

	// Use this for initialization
	void Start () {
        model = transform.GetChild(0);
	}

    public void Update () {
        transform.Rotate(spinSpeed);
	}
	
    public void Spin(Vector3 eulerRotation)
    {
        model.Rotate(eulerRotation);
    }


    public void Grow()
    {
        // Each call halves the gap to 2, e.g. 1 → 1.5 → 1.75; Shrink does the same toward 1.
        transform.localScale = (transform.localScale + new Vector3(2,2,2))/2;
    }

    public void Shrink()
    {
        transform.localScale = (transform.localScale + new Vector3(1, 1, 1)) / 2;
    }

}
