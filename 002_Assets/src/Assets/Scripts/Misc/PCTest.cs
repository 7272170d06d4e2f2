using UnityEngine;

public class PCTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (SystemInfo.deviceType == DeviceType.Desktop) {
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
