using UnityEngine;

public class MapSpawner : MonoBehaviour {
    float timeToNextSpawn;

    public float minSpawnInterval;
    public float maxSpawnInterval;

    public Transform objectToSpawn;
    public Vector3 spawnVelocity;

    //The spawn will occupy a rectangle area of this measure
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;

	// Use this for initialization
	void Start () {
        // Zero makes the first spawn happen on the first Update.
        timeToNextSpawn = 0;
	}
	
	// Update is called once per frame
	void Update () {
        timeToNextSpawn -= Time.deltaTime;

        if (timeToNextSpawn <= 0) {
            // Objects appear at z -20 inside the min/max rectangle. The added move controller
            // carries them along +z.
            Transform newObject = Instantiate(objectToSpawn, new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), -20), Quaternion.identity);
            newObject.gameObject.AddComponent(typeof(StaticObjectMoveController));
            // Draws a fresh float interval between the two bounds after each spawn.
            timeToNextSpawn = Random.Range(minSpawnInterval, maxSpawnInterval);
        }
    }
}
