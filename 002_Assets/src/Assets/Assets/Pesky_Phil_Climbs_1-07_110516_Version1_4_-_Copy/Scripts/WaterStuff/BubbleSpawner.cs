/*
 * Emits bubbles from a PoolManager at this position. Each bubble gets an upward velocity of 1 plus
 * startVelocity, and the configured drag.
 */
using UnityEngine;

public class BubbleSpawner : MonoBehaviour {

	public Transform bubblePrefab;

	public bool stationary;
	public float drag;
	public Vector3 startVelocity; 

	public float bubblesPerSecond;
	private float bubbleTimer;
	private PoolManager bubblePool;

	private AudioSource[] audioSources;
	private AudioSource bubbleSound;

	public bool playsSound;

	// Use this for initialization
	void Start () {
		audioSources = GetComponents<AudioSource>();
		if (playsSound) {
			bubbleSound = audioSources[0];
		}

		bubbleTimer = 0.0f;
		bubblePool = new PoolManager(bubblePrefab, 8);

		// A zero rate would make the interval 1/0, which is infinite, so the rate defaults to 1.
		if (bubblesPerSecond == 0.0f) {
			bubblesPerSecond = 1.0f;
		}
    }
	
	void Update () {

		bubbleTimer -= Time.deltaTime;
		// After the interval ends, each frame has a 5% chance to emit, so bubbles appear less
		// often than bubblesPerSecond.
		if(bubbleTimer <= 0.0f && Random.Range(0f, 10f) > 9.5) {

			if(playsSound && Random.Range(0f, 10f) > 9.5) {
				bubbleSound.Play();
			}
			
			bubbleTimer = 1/bubblesPerSecond;
			Transform bubble = bubblePool.InstantiateFromPool(transform.position, Quaternion.identity);
			bubble.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 1.0f, 0.0f) + startVelocity;
			bubble.GetComponent<Rigidbody>().drag = drag;
		}
	}
}
