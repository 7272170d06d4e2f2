/*
 * Resets a chunk by calling Restart on each AbstractResetter found on its direct children; deeper
 * descendants are not reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChunkResetter : MonoBehaviour {

	private List<Transform> resettableObjects;
	private bool hasStarted = false;

	// Use this for initialization
	void Awake () {
		hasStarted = true;
		resettableObjects = new List<Transform>();
		for(int index = 0; index < transform.childCount; index++) {

			if(transform.GetChild(index).GetComponent<AbstractResetter>()) {
				resettableObjects.Add(transform.GetChild(index));
			}
		}
	}

	public void Restart()
	{
		// Children are looked up again on every call, so ones added after Awake are included.
		for(int index = 0; index < transform.childCount; index++) {

			AbstractResetter res = transform.GetChild(index).GetComponent<AbstractResetter>();
			if(res != null) {
				res.Restart();
			}
		}
	}
}
