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
			Vector3 max = new Vector3();
			Vector3 min = new Vector3();
			for (int i = 0; i < blocksToCombine.Length; i++) {
				if (i == 0) {
					max = blocksToCombine[i].position;
					min = blocksToCombine[i].position;
				}
				if (blocksToCombine[i].position.x < max.x)
					max.x = blocksToCombine[i].position.x;
				if (blocksToCombine[i].position.y < max.y)
					max.y = blocksToCombine[i].position.y;
				if (blocksToCombine[i].position.z < max.z)
					max.z = blocksToCombine[i].position.z;
				if (blocksToCombine[i].position.x > min.x)
					min.x = blocksToCombine[i].position.x;
				if (blocksToCombine[i].position.y > min.y)
					min.y = blocksToCombine[i].position.y;
				if (blocksToCombine[i].position.z > min.z)
					min.z = blocksToCombine[i].position.z;
				Object.DestroyImmediate(blocksToCombine[i].gameObject);
			}
			float sizeX = min.x - max.x;
			float sizeZ = min.z - max.z;
			float sizeY = min.y - max.y;
			Vector3 pos = (min + max)/2;
			Transform thing = Instantiate(blockPrefab, pos, Quaternion.identity);
			thing.localScale = new Vector3(sizeX + 1, sizeY + 1, sizeZ + 1);

			ClearList();
		}
		if (split == true) {
			float time1 = blockToSplit.localScale.x;
			float time2 = blockToSplit.localScale.z;
			float time3 = blockToSplit.localScale.y;
			for (int x = 0; x < time1; x++) {
				for (int y = 0; y < time3; y++) {
					for (int z = 0; z < time2; z++) {
						Transform thing = Instantiate(blockPrefab, blockToSplit.position + new Vector3(x - time1/2 + 0.5f, y - time3/2 + 0.5f, z - time2/2 + 0.5f), Quaternion.identity);
						thing.SetParent(blockToSplit.parent);
					}
				}
			}
			split = false;
		}
	}
}
