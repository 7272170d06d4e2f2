/*
 * Drifts a bubble upward with random jitter. It deactivates the bubble once it rises above the
 * object tagged SeaSurface or passes x -5.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour {

	GameObject seaSurface;
	Rigidbody rb;

	// Use this for initialization
	void Start () {
		seaSurface = GameObject.FindGameObjectWithTag("SeaSurface");
		rb = GetComponent<Rigidbody>();
		rb.AddForce(Random.Range(-10f, 10f), Random.Range(0f, 10f), Random.Range(-10f, 10f));
	}

	void FixedUpdate()
	{
		// The vertical part is never negative, so the jitter pushes only upward or sideways.
		rb.AddForce(Random.Range(-1f, 1f), Random.Range(0f, 1f), Random.Range(-1f, 1f));

		if(seaSurface != null) {
			if(transform.position.y > seaSurface.transform.position.y) {
				gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(transform.position.x < -5.0f) {
			gameObject.SetActive(false);
		}
	}
}
