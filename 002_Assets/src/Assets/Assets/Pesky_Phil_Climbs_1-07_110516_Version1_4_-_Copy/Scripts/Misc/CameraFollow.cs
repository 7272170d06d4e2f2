/*
 * Keeps a camera trailing this object and, on each physics step, sets the camera's field of view
 * and the MeltetroCamera baseline from the screen orientation. Awake records the starting offset
 * between the camera and this object. UpdateCameraPosition eases the camera toward that offset,
 * and ResetCameraPosition moves it there at once.
 */
using UnityEngine;
using GalraZo;

public class CameraFollow : MonoBehaviour {

	Transform mainCamera;
	TiltHolographicEffect the;
	Vector3 camOffset;
	Vector3 camStartRot;
	public float landscapeFOV;
	public float portraitFOV;
	public float followYScale;
	public float followYOffset;

	public Camera cam;

	MeltetroCamera meltetroCam;
	public float initBaseline;
	public bool baselineAdjustmentEnabled;
	float maxCamHeight = 60.0f;
	float minCamHeight = 20.0f;
	float maxBaselineSubtract = 1.0f;

	private void Awake()
	{
		the = cam.transform.GetComponent<TiltHolographicEffect>();

		meltetroCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MeltetroCamera>();

		initBaseline = meltetroCam.BaselineScaling;

		mainCamera = cam.transform;
		landscapeFOV = 12.0f;
		portraitFOV = 21.0f;

		camStartRot = mainCamera.rotation.eulerAngles;

		// Captured once, so following keeps the camera-to-object distance the scene started with.
		camOffset = mainCamera.position - gameObject.transform.position;
	}

	void FixedUpdate () {
		UpdateCameraPosition();
	}

	public void UpdateCameraPosition() {
		// Gap between the camera's current height and its target height; a larger gap raises the
		// blend factor below.
		float distanceScale = Mathf.Abs(cam.transform.position.y - ((gameObject.transform.position.y * followYScale) + camOffset.y + followYOffset));

		initBaseline = 3.0f;

		if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
			cam.fieldOfView = landscapeFOV;
			if(baselineAdjustmentEnabled) {
				// With the camera at y 20 the factor is 1 - 20/40 = 0.5, so the baseline becomes 3
				// × 0.5 = 1.5. The portrait branch gives 1.68 × 0.5 = 0.84 at the same height.
				meltetroCam.BaselineScaling = initBaseline * (1.0f - (mainCamera.position.y / (maxCamHeight - minCamHeight))) * maxBaselineSubtract;
			} else {
				meltetroCam.BaselineScaling = initBaseline;
			}
		} else {
			cam.fieldOfView = portraitFOV;
			if(baselineAdjustmentEnabled) {
				meltetroCam.BaselineScaling = (initBaseline * 0.56f) * (1.0f - (mainCamera.position.y / (maxCamHeight - minCamHeight))) * maxBaselineSubtract;
			} else {
				meltetroCam.BaselineScaling = (initBaseline * 0.56f);
			}
		}

		// x stays where the camera already is. The blend factor is 0.05 plus distance/1000, so a
		// 10-unit gap moves the camera 6% of the way each step.
		this.cam.transform.position = Vector3.Lerp(this.cam.transform.position,new Vector3 (mainCamera.position.x, (gameObject.transform.position.y * followYScale) + camOffset.y + followYOffset, gameObject.transform.position.z + camOffset.z), 0.05f + (distanceScale/1000));
	}

	public void ResetCameraPosition() {
		cam.transform.position = new Vector3 (mainCamera.position.x, (gameObject.transform.position.y * followYScale) + camOffset.y + followYOffset, gameObject.transform.position.z + camOffset.z);
	}
}
