/*
 * Swings this object along an arc between the start and end transforms every frame. The arc is a
 * spherical interpolation around a point 10 units above their midpoint, driven by the seconds
 * elapsed since Start.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public Transform start;
	public Transform end;
	
	public float translateSpeed;
	public float rotateSpeed;

	private Vector3 camEndPos;
	private Vector3 camStartPos;
	private Quaternion camEndRotation;
	private Quaternion camStartRotation;
	
	private float startTime;
	private float journeyLength;
	
	private void Awake()
	{
		camEndPos = new Vector3 (-29.66f, 20.7135f, 8.79f);
		camEndRotation = new Quaternion (24.289f, 103.519f, 0.0f, 1.0f);
	}
	
	// Use this for initialization
	void Start () {
		camStartPos = transform.position;
		camStartRotation = transform.rotation;
		startTime = Time.time;
		journeyLength = Vector3.Distance(camStartPos, camEndPos);
	}
	
	// Update is called once per frame
	void Update () {
		ZoomIn ();
	}
	
	void ZoomIn()
	{
		// Raising the pivot makes the path bow upward instead of running straight between the two
		// points.
		Vector3 center = (start.position + end.position) * 0.5F;
		
		center += new Vector3(0,10,0);
		
		Vector3 riseRelCenter = start.position - center;
		Vector3 setRelCenter = end.position - center;
		
		// Raw seconds rather than a fraction. Vector3.Slerp clamps its factor to 0–1, so the arc
		// completes one second after Start and then holds at end.
		float fracComplete = (Time.time - startTime);
		
		transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
		transform.position += center;
	}
	
	
	void MoveObject(Vector3 startPos, Vector3 endPos, float time)
	{
		float currentTime = 0.0f;
		
		if (currentTime <= time) {
			currentTime += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, endPos, currentTime / time);
		}
		
	}
	
}
