using System.Collections.Generic;
using UnityEngine;

//Object pooling for efficient reuse of game objects
public class PoolManager {

    List<Transform> pool; //List of game objects
    int nextObj; //Idx of the next object

    //Constructor for the PoolManager with the objects to instantiate
    public PoolManager(Transform objectToCreate, int number) {
        pool = new List<Transform>();

        //Create number objects and disable them
        for (int i = 0; i < number; i++) {
            Transform obj = GameObject.Instantiate(objectToCreate, new Vector3(), new Quaternion());
            pool.Add(obj);
            pool[i].gameObject.SetActive(false);
        }
    }

    void Start() {
        nextObj = 0; //The first pool object is the next one to be used
    }

    public void Clean() {
        // Skips entries already gone; Unity's null check treats destroyed objects as null.
        for (int i = 0; i < pool.Count; i++) {
            if (pool[i] != null) {
                GameObject.Destroy(pool[i].gameObject);
            }
        }
    }

    //Instantiate the next object from the pool at the given position and rotation
    public Transform InstantiateFromPool(Vector3 position, Quaternion rotation) {
        // Hands objects out round-robin, whether or not they are still in use. With 3 objects, the
        // fourth call reuses the first.
        pool[nextObj].gameObject.SetActive(true);
        pool[nextObj].position = position;
        pool[nextObj].rotation = rotation;
        // The index is kept before advancing, so the object just placed is the one returned.
        int returnObject = nextObj;

        //Cyclically iterate the next object's idx
        nextObj++;
        if (nextObj >= pool.Count) {
            nextObj = 0;
        }
        return pool[returnObject];
    }
}
