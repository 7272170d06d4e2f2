/*
 * Edit-mode helper that rounds the local scale or local position of each direct child to the
 * nearest multiple of snap when the matching flag is set. Each flag clears itself, so the rounding
 * runs once per setting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Snap : MonoBehaviour {

    public bool snapPosition;
    public bool snapScale;
    public float snap = 0.05f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (snapScale)
        {
            snapScale = false;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                child.localScale = new Vector3(SnapTo(child.localScale.x, snap), SnapTo(child.localScale.y, snap), SnapTo(child.localScale.z, snap));
            }
        }

        if (snapPosition)
        {
            snapPosition = false;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                child.localPosition = new Vector3(SnapTo(child.localPosition.x, snap), SnapTo(child.localPosition.y, snap), SnapTo(child.localPosition.z, snap));
            }
        }
    }

    float SnapTo(float num, float snap)
    {
        // Rounds to the nearest multiple: with snap 0.05, 0.137 / 0.05 = 2.74 rounds to 3, giving
        // 0.15; Mathf.Round sends an exact .5 to the even integer.
        float ret = Mathf.Round(num / snap) * snap;
        Debug.Log("Snapped " + num + " to " + ret);
        return ret;
    }
}
