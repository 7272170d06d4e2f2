/*
 * Every 0.1 seconds, scales the object by 0.8 until its scale vector is shorter than 0.1, then
 * deactivates it and restores its original scale. A unit scale (length 1.73) takes 13 shrinks.
 */
using UnityEngine;

public class Shrink : MonoBehaviour {

	Vector3 startScale;
	float shrinkTimer = 0.1f;

	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(shrinkTimer <= 0) {
			shrinkTimer = 0.1f;
			if(transform.localScale.magnitude >= 0.1f) {
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z) * 0.8f;
			} else {
				gameObject.SetActive(false);
				transform.localScale = startScale;
			}
		} else {
			shrinkTimer -= Time.deltaTime;
		}
	}
}
