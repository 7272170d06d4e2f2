/*
 * On Awake, instantiates one randomly chosen obstacle prefab as an inactive child at this
 * spawner's position, has its AbstractResetter record that start position if it has one, then
 * hides the spawner's own mesh.
 */
using UnityEngine;

public class RandomSpawner : MonoBehaviour {

    public Transform[] obstaclePrefab;

    Transform lastInstantiated;

    void Awake() {
        Spawn();
        transform.GetComponent<MeshRenderer>().enabled = false;
    }

	// Use this for initialization
	void Start () {
        
    }

    public void Spawn() {
        // The seed mixes the current millisecond with this spawner's z and y, so spawners seeded
        // in the same millisecond at different places still differ; e.g. 250 ms at z -40, y 0
        // gives 249960.
        int seed = (int) (System.DateTime.Now.Millisecond * 1000 + transform.position.z + transform.position.y);
        Random.InitState(seed);
        lastInstantiated = Instantiate(obstaclePrefab[Random.Range(0, obstaclePrefab.Length)], transform.position, Quaternion.identity);
        lastInstantiated.SetParent(transform);
        lastInstantiated.gameObject.SetActive(false);
        AbstractResetter resetter = lastInstantiated.GetComponent<AbstractResetter>();
        if (resetter != null) {
            resetter.SetStartPosition();
        }
    }
}
