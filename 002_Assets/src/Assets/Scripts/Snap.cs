using UnityEngine;

[ExecuteInEditMode]
public class Snap : MonoBehaviour {

    public bool snapPosition;
    public bool snapScale;
    public float snap;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (snapScale)
        {
            snapPosition = false;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                child.localScale = new Vector3(SnapTo(child.localScale.x, 0.05f), SnapTo(child.localScale.y, 0.05f), SnapTo(child.localScale.z, 0.05f));
            }
        }

        if (snapPosition)
        {
            snapPosition = false;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                child.localPosition = new Vector3(SnapTo(child.localPosition.x, 0.05f), SnapTo(child.localPosition.y, 0.05f), SnapTo(child.localPosition.z, 0.05f));
            }
        }
    }

    float SnapTo(float num, float snap)
    {
        float ret = Mathf.Round(num / snap) * snap;
        Debug.Log("Snapped " + num + " to " + ret);
        return ret;
    }
}
