using System.Collections.Generic;
using UnityEngine;

public class PastAttempts : MonoBehaviour {

    public List<Vector3> attempts;
    public Transform bonesPrefab;

	// Use this for initialization
	void Start () {
        // Replaces any inspector-set list, so only this session's attempts are kept.
        attempts = new List<Vector3>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Records the failure point and leaves a bones marker there.
    /// </summary>
    public void AddAttempt(Vector3 failPosition) {
        attempts.Add(failPosition);
        Instantiate(bonesPrefab, failPosition, Quaternion.identity);
    }
}
