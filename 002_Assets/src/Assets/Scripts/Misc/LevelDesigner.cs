/*
 * Editor helper that runs in edit mode and uses inspector checkboxes as one-shot buttons; each
 * flag is cleared in Update once its action runs. Combine merges the listed blocks into one scaled
 * prefab block. Split fills a block's volume with unit prefab blocks and keeps the original.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelDesigner : MonoBehaviour {

	public Transform blockPrefab;
	public Transform blockToSplit;
	public Transform[] blocksToCombine;
	public bool split;
	public bool combine = false;
	public bool clearList;

	private void ClearList() {
		blocksToCombine = new Transform[0];
	}

	void Update () {
		if (clearList == true) {
			clearList = false;
			ClearList();
		}
		if (combine == true) {
			combine = false;
			Vector3 min = new Vector3();
			Vector3 max = new Vector3();
			// Tracks the bounding box of the block positions while destroying each original. With
			// an empty list, min and max stay at zero and one unit block appears at the origin.
			for (int i = 0; i < blocksToCombine.Length; i++) {
				if (i == 0) {
					min = blocksToCombine[i].position;
					max = blocksToCombine[i].position;
				}
				if (blocksToCombine[i].position.x < min.x)
					min.x = blocksToCombine[i].position.x;
				if (blocksToCombine[i].position.y < min.y)
					min.y = blocksToCombine[i].position.y;
				if (blocksToCombine[i].position.z < min.z)
					min.z = blocksToCombine[i].position.z;
				if (blocksToCombine[i].position.x > max.x)
					max.x = blocksToCombine[i].position.x;
				if (blocksToCombine[i].position.y > max.y)
					max.y = blocksToCombine[i].position.y;
				if (blocksToCombine[i].position.z > max.z)
					max.z = blocksToCombine[i].position.z;
				Object.DestroyImmediate(blocksToCombine[i].gameObject);
			}
			float sizeX = max.x - min.x;
			float sizeZ = max.z - min.z;
			float sizeY = max.y - min.y;
			Vector3 pos = (max + min)/2;
			Transform block = Instantiate(blockPrefab, pos, Quaternion.identity);
			// The +1 covers half a unit on each side of the outer block centres: blocks at x 0 and
			// 2 give size 2, scale 3, centred at 1.
			block.localScale = new Vector3(sizeX + 1, sizeY + 1, sizeZ + 1);

			ClearList();
		}
		if (split == true) {
			float blocksX = blockToSplit.localScale.x;
			float blocksZ = blockToSplit.localScale.z;
			float blocksY = blockToSplit.localScale.y;
			for (int x = 0; x < blocksX; x++) {
				for (int y = 0; y < blocksY; y++) {
					for (int z = 0; z < blocksZ; z++) {
						// The offsets centre the unit cells inside the scaled block, so scale 3
						// gives x offsets of -1, 0 and 1. A fractional scale such as 2.5 still
						// runs three iterations.
						Transform block = Instantiate(blockPrefab, blockToSplit.position + new Vector3(x - blocksX/2 + 0.5f, y - blocksY/2 + 0.5f, z - blocksZ/2 + 0.5f), Quaternion.identity);
						block.SetParent(blockToSplit.parent);
					}
				}
			}
			split = false;
		}
	}
}
