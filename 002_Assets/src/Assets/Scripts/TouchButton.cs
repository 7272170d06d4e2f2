/*
 * 3D button that responds to raycasts from a camera. Update flags a press when the mouse is held,
 * or a touch begins, over this collider. FixedUpdate then slides the parent right until it is more
 * than 0.2 units from its rest position, waits until all input is released, and eases it back by
 * halving the gap each step. Under 0.1 units it snaps home and calls OnClick about 0.1 s later.
 * OnClick is virtual and here only logs.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour {
    float timeSincePressed;

    public Camera cam;

    bool wasClicked;
    bool returning;
    bool triggered;
    float triggerTimer;


    /// <summary>
    /// Parent's rest position, taken in Start; every press animation returns here.
    /// </summary>
    Vector3 startPos;

    


    /// <summary>
    /// When false, Update ignores input, but an animation already under way still finishes.
    /// </summary>
    public bool visible=true;
    // Use this for initialization
    public virtual void Start () {

        startPos=transform.parent.position;
    }
	
	void FixedUpdate () {

        // Waits out the 0.1 s delay set when the button returns, then fires OnClick once.
        if (triggered) {
            if(triggerTimer>0) {
                triggerTimer-=Time.deltaTime;
            }
            else {
                triggered=false;
                OnClick();
            }
        }
        if (wasClicked) {

            if(!returning) {
                // Slides along +x at 20 units per second.
                transform.parent.position+=new Vector3(Time.deltaTime*20f, 0,0);
                timeSincePressed+=Time.deltaTime;

                if(Vector3.Distance(startPos, transform.parent.position)>0.2f) {
                    returning=true;
                }
            }
            else if(!Input.GetMouseButton(0) && Input.touchCount==0) {
                // Runs only once the mouse and all touches are released. Each step halves the gap:
                // from 0.21 it goes to 0.105, then 0.0525, which is under 0.1 after two steps.
                transform.parent.position=(startPos+transform.parent.position)/2f;

                if(Vector3.Distance(startPos, transform.parent.position)<0.1f) {

                    wasClicked=false;
                    transform.parent.position=startPos;
                    returning=false;

                    triggerTimer=0.1f;
                    triggered=true;
                }
            }
        }

    }

    // Update is called once per frame
    public void Update () {
        if(visible) {
            // A held mouse counts on every frame it is over the button, not only on the first
            // press.
            if (Input.GetMouseButton(0)) {
                
                if (CheckIfHit(Input.mousePosition)) {
                    wasClicked=true;
                    Debug.Log("button clicked with mouse");
                }
            }


            if (Input.touchCount > 0) {
                // Only the first touch is checked, and only in its Began phase.
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    if (CheckIfHit(Input.GetTouch(0).position)) {
                        wasClicked = true;
                        Debug.Log("button clicked with touch");
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when the closest collider the ray hits belongs to this transform; anything in
    /// front of the button blocks it.
    /// </summary>
    bool CheckIfHit(Vector2 screenPosition) {
        Ray ray = cam.ScreenPointToRay(screenPosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit)) {

            if (hit.transform == transform) {
                return true;

            }
        }
        return false;
    }

    public virtual void OnClick() {
        Debug.Log("Button clicked: " + transform.parent.name);
    }
}
