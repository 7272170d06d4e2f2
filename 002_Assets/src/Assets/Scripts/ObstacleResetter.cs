/*
 * Resets an obstacle group. Start remembers which direct children are active and carry an
 * AbstractResetter. Restart runs the base reset, then restarts each remembered child.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleResetter : AbstractResetter {
    RandomSpawner spawner;
    List<Transform> resettableObjects = new List<Transform>();

	// Use this for initialization
	void Start () {
        spawner = GetComponent<RandomSpawner>();
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild(i).GetComponent<AbstractResetter>()) {
                // The instance RandomSpawner creates in Awake is still inactive when this Start
                // runs, so it is left out of the list.
                if (transform.GetChild(i).gameObject.activeSelf) {
                    resettableObjects.Add(transform.GetChild(i));
                }
            }

        }
    }

    public override void Restart() {
        base.Restart();
        for (int i = 0; i < resettableObjects.Count; i++) {
            if (transform.name.Contains("Shark")) {
                Debug.Log("At least it got here");
                Debug.Log("NAME: " + transform.GetChild(i).name);
            }
            resettableObjects[i].GetComponent<AbstractResetter>().Restart();
        }
    }
}
