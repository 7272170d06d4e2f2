/*
 * Moves and spins an object back and forth. It travels along velocity while rotating by
 * rotationSpeed, and reverses both once it is farther than distance from its start. A 0.2 s
 * lockout lets it get back inside the range before it can reverse again.
 */
using UnityEngine;

public class Wobble : MonoBehaviour {
    public Vector3 velocity;
    public float distance;
    public Vector3 rotationSpeed;

    Vector3 startPos;
    int direction=1;

    /// <summary>
    /// Starting at 1 means the first reversal cannot happen for about a second.
    /// </summary>
    float switchTimer=1;
    // Use this for initialization
    void Start () {
        startPos=transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        transform.position+=velocity*direction*Time.deltaTime;
        Vector3 newTotalRotation=transform.rotation.eulerAngles+(rotationSpeed*direction*Time.deltaTime);
        transform.rotation=Quaternion.Euler(newTotalRotation.x, newTotalRotation.y, newTotalRotation.z);

        if(switchTimer<=0 && Vector3.Distance(transform.position, startPos) > distance) {
            direction=-direction;
            switchTimer=0.2f;
        }
        else if(switchTimer>0){
            switchTimer-=Time.deltaTime;
        }
	}
}
