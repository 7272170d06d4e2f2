using UnityEngine;

public class StaticObjectMoveController : MonoBehaviour {

    public bool loop;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves at 3 units per second along +z. From z -20 it reaches 40 after 20 s.
        transform.position += new Vector3(0, 0, 3) * Time.deltaTime;

        if (transform.position.z > 40) {
            if (loop) {
                // Looping objects jump back 80 units, to about z -40, instead of being destroyed.
                transform.position += new Vector3(0, 0, -80);
            }
            else {
                Destroy(gameObject);
            }
        }
	}
}
