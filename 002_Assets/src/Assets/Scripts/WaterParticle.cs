/*
 * Drifts a particle in a random direction, turning it back vertically between y 0 and half the sea
 * surface height.
 */
using UnityEngine;

public class WaterParticle : MonoBehaviour {


    Vector3 motion;

    public float moveSpd;
    float waterHeight;

    // Use this for initialization
    void Start () {

        // Without an object tagged SeaSurface, waterHeight stays 0, so both vertical bounds sit at
        // 0.
        GameObject seaSurface=GameObject.FindGameObjectWithTag("SeaSurface");

        if(seaSurface!=null) {
            waterHeight=seaSurface.transform.position.y;
        }

        // Each component lies in -1..1, so speed differs per particle, up to about 1.73 times
        // moveSpd.
        motion=new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f,1f));
	}
	
	void FixedUpdate () {

        transform.position+=motion*Time.deltaTime*moveSpd;

        if(transform.position.y>=waterHeight/2f) {
            motion.y=-Mathf.Abs(motion.y);
        }
        if(transform.position.y <=0) {
            motion.y=Mathf.Abs(motion.y);
        }
	}
}
