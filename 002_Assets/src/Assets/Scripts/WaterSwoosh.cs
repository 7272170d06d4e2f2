/*
 * Spawns swoosh effects from a pool of 10 while this object is below the sea surface. The timer
 * counts down every frame; once it has run out and the object is underwater, one swoosh is placed
 * near the object and the timer resets to 0.1 s. The pool is cleaned when this object is
 * destroyed.
 */
using UnityEngine;

public class WaterSwoosh : MonoBehaviour {

    float waterSwooshTimer;

    float waterHeight;

    PoolManager swooshPool;

    public Transform waterSwoosh;

    // Use this for initialization
    void Start () {
        waterSwooshTimer=0;
        swooshPool=new PoolManager(waterSwoosh, 10);

        // Without an object tagged SeaSurface, waterHeight stays 0.
        GameObject seaSurface=GameObject.FindGameObjectWithTag("SeaSurface");

        if(seaSurface!=null) {
            waterHeight=seaSurface.transform.position.y;
        }
    }

    private void Update() {
        waterSwooshEffect();
    }

    void waterSwooshEffect() {
        waterSwooshTimer-=Time.deltaTime;

        // Above water the timer keeps falling below zero, so a swoosh spawns on the first frame
        // back under water.
        if(waterSwooshTimer<=0) {
            if(transform.position.y<waterHeight) {
                // The position jitters by ±0.4 in x and ±0.1 in y and sits 0.5 further along +z.
                // The rotation doubles this object's pitch and turns 90 degrees on z.
                swooshPool.InstantiateFromPool(transform.position - new Vector3(Random.Range(-0.4f,0.4f), Random.Range(-0.1f,0.1f), -0.5f), Quaternion.Euler(transform.rotation.eulerAngles.x * 2, 0, 90));
                waterSwooshTimer=0.1f;
            }
        }
    }

    private void OnDestroy() {
        if (swooshPool != null) {
            swooshPool.Clean();
        }
    }

    void Clean() {
        swooshPool.Clean();
    }
}
