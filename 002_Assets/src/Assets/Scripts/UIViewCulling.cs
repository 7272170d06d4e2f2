/*
 * Assigns a culling mask to each of four child cameras. About 0.2 s after start, it collects the
 * cameras under this object and gives the ones at indexes 1 to 4 the masks view1 to view4; the
 * camera at index 0 keeps its own mask.
 */
using UnityEngine;

public class UIViewCulling : MonoBehaviour {

    Camera[] cameras;

    public LayerMask view1;
    public LayerMask view2;
    public LayerMask view3;
    public LayerMask view4;
    // Use this for initialization
    void Start () {
        
	}

    float timer=0.2f;

    void SetCameraCullingMasks() {

        // Needs at least five cameras. The indexes follow the order in which
        // GetComponentsInChildren returns them.
        cameras=GetComponentsInChildren<Camera>();
        cameras[1].cullingMask=view1;
        cameras[2].cullingMask=view2;
        cameras[3].cullingMask=view3;
        cameras[4].cullingMask=view4;
    }
	
	// Update is called once per frame
	void Update () {
        if(timer>0) {
            timer-=Time.deltaTime;
            if(timer<=0) {
                SetCameraCullingMasks();
                // Resetting the timer to 1 makes the masks apply again every second after the
                // first pass.
                timer=1;
            }
        }
	}
}
