/*
 * Editor tool that runs in edit mode. When removeColliders is ticked, it strips box and sphere
 * colliders from children of transformToModify whose names and x positions pass the filters. The
 * flag clears itself, so each tick runs one pass.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class ColliderRemover : MonoBehaviour {

	public string[] nameContains;
	public string[] nameDoesntContain;
	public bool includeSubObjects;
	public bool removeColliders;
	public bool snapVoxels;

	public Transform transformToModify;
	GameObject[] allObjects;

	public float minX;
	public float maxX;

	// Update is called once per frame
	void Update () {
		if(removeColliders) {
			Debug.Log ("Removing colliders now...");
			removeColliders = false;
			removeChildColliders(transformToModify);

		}
	}

	private void removeChildColliders(Transform obj) {
		for(int index = 0; index < obj.childCount; index++) {
			Transform child = obj.GetChild(index);
			
			Debug.Log ("Checking if should remove colliders from " + child);

			// An empty nameContains matches nothing, and an empty nameDoesntContain excludes
			// nothing.
			if(stringContainsAnythingInArray(child.name, nameContains) && !stringContainsAnythingInArray(child.name, nameDoesntContain)) {
				// The bounds are exclusive: a child at exactly minX or maxX is skipped, along with
				// its descendants.
				if(!(child.position.x > minX) || !(child.position.x < maxX)) {
					continue;
				}

				Debug.Log("removed collider from " + child.name);

				if(includeSubObjects) {
					removeChildColliders(child);
				}

				Component col = child.GetComponent<BoxCollider>();
				if(col) {
					// DestroyImmediate is used because this runs in edit mode.
					DestroyImmediate(col);
				}

				col = child.GetComponent<SphereCollider>();
				if(col) {
					DestroyImmediate(col);
				}
			}
		}
	}

	private float SnapTo(float num) {
		// Rounds to one decimal place: 1.26 becomes 12.6, rounds to 13, and returns 1.3.
		float snappedToNum = Mathf.Round(num * 10)/10;
		Debug.Log ("Snapped " + num + " to " + snappedToNum);
		return snappedToNum;
	}

	private bool stringContainedInArray(string str, string[] strArray) {
		for(int index = 0; index < strArray.Length; index++) {
			if(strArray[index].Contains(str)) {
				return true;
			}
		}
		return false;
	}

	private bool stringContainsAnythingInArray(string str, string[] strArray) {
		for(int index = 0; index < strArray.Length; index++) {
			if(str.Contains(strArray[index])) {
				return true;
			}
		}
		return false;
	}
}
