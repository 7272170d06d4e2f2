/*
 * Editor helper. When runNow is set, the next Update resets the world rotation of child transforms
 * to identity and logs each child's local angles before and after. With isGrandParent set it goes
 * one level deeper and handles only children whose names contain fixChildsName. Otherwise it
 * resets this object's own children.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotationFixer : MonoBehaviour {

    public bool runNow;
    public string fixChildsName;
    public bool isGrandParent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (runNow) {
            runNow = false;
            if (isGrandParent) {
                for (int i = 0; i < transform.childCount; i++) {
                    Transform t = transform.GetChild(i);
                    if (t.name.Contains(fixChildsName) && fixChildsName != string.Empty && fixChildsName != null) {
                        fixAll(t);
                    }
                }
            } else {
                fixAll(transform);
            }
        }
    }

    void fixAll(Transform current)
    {
        for (int i = 0; i < current.childCount; i++) {

            Debug.Log("rotation BEFORE = " + current.GetChild(i).localEulerAngles);
            // World rotation is set here, so the local angles logged afterwards show the parent's
            // rotation undone.
            current.GetChild(i).rotation = Quaternion.identity;
            Debug.Log("rotation AFTER = " + current.GetChild(i).localEulerAngles);
            Debug.Log("rotation zeroed: " + current.GetChild(i).name);
        }
    }
}
