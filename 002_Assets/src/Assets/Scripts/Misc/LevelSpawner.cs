/*
 * At start, scatters one pearl per column at a random height and a row of random decorations
 * across a grid around this object.
 */
using UnityEngine;

public class LevelSpawner : MonoBehaviour {

	public Transform[] decorations;
	public Transform pearlPrefab;
	public int rows;
	public int cols;

	// Use this for initialization
	void Start () {
		// The loop steps by 2, so cols of 10 gives slices -5, -3, -1, 1 and 3. Integer
		// Random.Range excludes its upper bound, so pearls sit 1 to 4 units up.
		for (int slice = -cols/2; slice < cols/2; slice += 2) {
			Instantiate(pearlPrefab, transform.position + new Vector3(0f, Random.Range(1, 5), slice + 0.5f), Quaternion.identity);
			for (int tree = -rows/2; tree < rows/2; tree += 2) {
				int i = Random.Range(0, decorations.Length);
				Instantiate(decorations[i], transform.position + new Vector3(tree + 0.5f, 0, slice + 0.5f), Quaternion.identity);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
