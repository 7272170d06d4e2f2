using UnityEngine;

public class PropellerController : MonoBehaviour {

	Transform propeller;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// This turns 50 degrees per second about the local Y axis, independent of frame rate.
		transform.Rotate(new Vector3(0, 50, 0) * Time.deltaTime);
	}
}
