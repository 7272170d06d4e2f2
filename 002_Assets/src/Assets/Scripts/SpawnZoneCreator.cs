using UnityEngine;

public class SpawnZoneCreator : MonoBehaviour {

    public Transform spawnZonePrefab;

	// Use this for initialization
	void Start () {
	    // 3 rows by 10 columns. y is 2.5, 7.5 and 12.5, and z runs from -20 to 25 in steps of 5.
	    for (int i = 0; i < 3; i++)
        {
            for (int z = 0; z < 10; z++)
            {
                Instantiate(spawnZonePrefab, new Vector3(0,i*5+2.5f,z*5-20), Quaternion.identity);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
