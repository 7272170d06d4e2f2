/*
 * Drives a decorative fish. It drifts along its facing direction at half a unit per second, and
 * each frame it wiggles its FishFlop child and turns the body to the wiggle angle plus a
 * randomized starting heading.
 */
using UnityEngine;

public class BackgroundFishController : MonoBehaviour {

    Rigidbody rb;
    FishFlop fishFlop;
    float initBodyDir; //Initial body direction, +|- 10
    float flopTimer = 1; //Time between flops
    public bool keepOriginalDirection; //For gar

    // Use this for initialization
    void Start() {
        // The random offset of up to ten degrees either way stops fish placed with the same
        // rotation from all facing exactly alike.
        initBodyDir = transform.rotation.eulerAngles.y + Random.Range(-10f, 10f);
        fishFlop = GetComponentInChildren<FishFlop>();
        if (fishFlop == null) {
            Debug.Log("flop is null, name = " + transform.name);
        }
        rb = GetComponent<Rigidbody>();
        if (rb != null) {
            // Rotating local -z by the y angle sends the fish where it faces; at y = 0 the
            // velocity is (0, 0, -0.5).
            rb.velocity = Quaternion.AngleAxis(transform.rotation.eulerAngles.y, Vector3.up) * new Vector3(0, 0, -.5f);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (fishFlop != null) {
            flopTimer -= Time.deltaTime;
            if (flopTimer <= 0) {
            }
            fishFlop.Wiggle(.1f);
            fishFlop.finDir = fishFlop.bodyDir;
            // Fish with keepOriginalDirection still wiggle but keep their spawned rotation.
            if (!keepOriginalDirection) {
                transform.rotation = Quaternion.Euler(0, fishFlop.bodyDir + initBodyDir, 0);
            }
        }
	}
}
