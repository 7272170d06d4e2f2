/*
 * Turns device yaw into a horizontal camera shift and a view offset for the display. Start enables
 * the rotation sensor and starts a coroutine that waits for the first reading and keeps it as the
 * reference; CalibrateTilt resets that reference on demand. Each LateUpdate measures yaw against
 * the reference, derives shiftX and the AdaptFOV offset, writes AdaptFOV into the shared display
 * decorators, mirrors both to UI sliders and labels, and eases the camera toward the new shift.
 * The vertical shift comes from accelerometer z measured against centerZ.
 */
using System.Collections;
using System.Collections.Generic;
using GalraZo;
using UnityEngine;
using UnityEngine.UI;


public class TiltHolographicEffect : MonoBehaviour {



	/// <summary>
	/// Camera on this same GameObject; found in Start and eased every frame.
	/// </summary>
	MeltetroCamera meltetroCam;

    /// <summary>
    /// Multiplier that turns a change in accelerometer z into shiftY.
    /// </summary>
    public float verticalShiftScalar;

    public Vector2 cameraDirectionOffset;
    /// <summary>
    /// Scale from yaw to view offset. Start sets it to 11.
    /// </summary>
    public float tiltAdaptFOVScalar;
    /// <summary>
    /// View offset written to decorators.AdaptFOV.x; ViewLabelAdjustedForPeeling adds it to its
    /// view number.
    /// </summary>
    public int newAdaptFOVX;

    public Slider adaptFOVScalarSlider;
    public Slider adaptFOVSlider;
    public Slider tiltSlider;
    public Text adaptFOVScalarLabel;
    public Text adaptFOVLabel;
    public Text tiltLabel;

    /// <summary>
    /// Last value that was logged, so the log line fires only when the offset changes.
    /// </summary>
    int lastAdaptFOVX;



    Vector2 calibrationOffset;
    Vector2 centerPoint;

    public float tiltSpeed;

    public enum TiltMode {
        TiltOnly,
        TiltAndAdaptFOV,
        None
    }

    public TiltMode tiltMode;

    bool gotFirstValue;

    /// <summary>
    /// Raw sensor rotation captured at calibration.
    /// </summary>
    Quaternion initialSensorRotation;

    public bool viewPeelingEnabled=true;

    /// <summary>
    /// Accelerometer z captured by CalibrateTilt only; it stays 0 until that method runs, so shiftY
    /// is measured from 0 before then.
    /// </summary>
    float centerZ;

    /// <summary>
    /// Yaw offsets in degrees from the reference, recorded by AddLeftJump and AddRightJump and
    /// cleared together by ResetCalibration.
    /// </summary>
    public List<float> leftJumps;

    public List<float> rightJumps;

    public float shiftX;

    public float shiftY;

    /// <summary>
    /// Adds up frame time while tilt is above 20 degrees; nothing shown resets it.
    /// </summary>
    float timeOutsideBounds;

    public float lastShiftX;

    public float sensorShiftX;

    /// <summary>
    /// Yaw readings taken about every 0.1 s; the timer starts at 1, so the first sample comes after
    /// about a second.
    /// </summary>
    List<float> tiltSamples=new List<float>();
    float tiltSampleTimer=1;

    public void EnableViewPeeling() {
        viewPeelingEnabled=true;
    }

    /// <summary>
    /// Moves the shift 40% of the way to zero once and clears AdaptFOV at once; after that,
    /// LateUpdate's else branch keeps easing x to zero while still applying shiftY. The decorators
    /// are copied, edited and assigned back so the display receives the change.
    /// </summary>
    public void DisableViewPeeling() {
        viewPeelingEnabled=false;
        MeltetroStateDecorators decorators=MeltetroDisplay.Instance.Decorators;
        meltetroCam.CameraShift=Vector2.Lerp(meltetroCam.CameraShift, new Vector2(0,0), 0.4f);
        decorators.AdaptFOV=new Vector2(0,0);
        MeltetroDisplay.Instance.Decorators=decorators;
    }

    /// <summary>
    /// Slider callback. While peeling is on, LateUpdate overwrites this value on the next frame.
    /// </summary>
    public void UpdateAdaptFOVSlider() {
        newAdaptFOVX=(int)adaptFOVSlider.value;
        adaptFOVLabel.text="AdaptFOV: "+newAdaptFOVX;

    }

    public void UpdateAdaptFOVScalarSlider() {
        tiltAdaptFOVScalar=adaptFOVScalarSlider.value;
        adaptFOVScalarLabel.text="AdaptFOVScale: "+tiltAdaptFOVScalar;
    }

	// Use this for initialization
	void Start () {
        // Replaces any value set in the Inspector.
        tiltAdaptFOVScalar = 11;
        leftJumps=new List<float>();
        rightJumps=new List<float>();

        meltetroCam = GetComponent<MeltetroCamera>();

		// The sensor must be active before the coroutine starts polling it.
		SensorHelper.ActivateRotation();

        StartCoroutine(Calibration());
	}

    /// <summary>
    /// Re-centres on demand. It fetches a fresh reading, takes its pitch and yaw as the new
    /// reference, and records the current accelerometer z as vertical zero.
    /// </summary>
    public void CalibrateTilt() {
        
        SensorHelper.FetchValue();
        initialSensorRotation=SensorHelper.rotation;

        centerZ = Input.acceleration.z;
        
        // Roll is dropped, so only pitch and yaw shape the reference.
        initialCameraShift = Quaternion.Euler(initialSensorRotation.eulerAngles.x, initialSensorRotation.eulerAngles.y,0);
    }

    /// <summary>
    /// Reference rotation that tilt is measured against. It is identity until a reference is
    /// captured, so early tilt is measured from yaw 0.
    /// </summary>
    public Quaternion initialCameraShift=Quaternion.identity;

    /// <summary>
    /// Polls once per frame until the sensor reports a value, then fetches again and waits 0.1 s
    /// before capturing the reference.
    /// </summary>
    IEnumerator Calibration() {
    
        gotFirstValue=false;
        while (!SensorHelper.gotFirstValue) {
                SensorHelper.FetchValue();
            yield return null;
        }


        SensorHelper.FetchValue();
        yield return new WaitForSeconds(0.1f);
        initialSensorRotation=SensorHelper.rotation;

        initialCameraShift = Quaternion.Euler(initialSensorRotation.eulerAngles.x, initialSensorRotation.eulerAngles.y, 0) ;

        gotFirstValue=true;
    }

    void LateUpdate () {
        // Signed yaw difference wrapped to -180..180. For example, sensor yaw 350 against a
        // reference of 10 gives +20, not -340.
        float currentTilt=Mathf.DeltaAngle(SensorHelper.rotation.eulerAngles.y, initialCameraShift.eulerAngles.y);

        // Counts only the positive side; tilt below -20 is not timed.
        if (currentTilt > 20f) {
            timeOutsideBounds+=Time.deltaTime;
        }

        if (tiltSampleTimer <= 0) {
            tiltSampleTimer=0.1f;
            tiltSamples.Add(SensorHelper.rotation.eulerAngles.y);
        }
        else {
            tiltSampleTimer-=Time.deltaTime;
        }

        // Computed on every frame, whether or not peeling is on.
        shiftY=(Input.acceleration.z - centerZ) * verticalShiftScalar;

        if (viewPeelingEnabled) {
            tiltSlider.value=currentTilt;
            tiltLabel.text="TILT: " + currentTilt.ToString("F2");

            lastShiftX=shiftX;
            // Example: 30 degrees of tilt gives shiftX 10, and with scale 11 the offset becomes
            // -round(30/90*11) = -round(3.67) = -4.
            shiftX=currentTilt / 3f;

            // Change per frame, not per second, so it depends on frame rate.
            tiltSpeed=Mathf.Abs(shiftX-lastShiftX);

            MeltetroStateDecorators decorators=MeltetroDisplay.Instance.Decorators;

            newAdaptFOVX=(int)(-Mathf.Round(currentTilt / 90 * tiltAdaptFOVScalar));
            adaptFOVSlider.value=newAdaptFOVX;
            adaptFOVLabel.text="ADAPTFOV: " + newAdaptFOVX;

            decorators.AdaptFOV=new Vector2(newAdaptFOVX,0);
            MeltetroDisplay.Instance.Decorators=decorators;

            if(lastAdaptFOVX!=newAdaptFOVX) {
                Debug.Log("newAdaptFOVX: " + newAdaptFOVX);
                lastAdaptFOVX=newAdaptFOVX;
            }

            // Moves a quarter of the remaining distance each frame toward (-shiftX, shiftY), so
            // the easing speed also depends on frame rate.
            meltetroCam.CameraShift=Vector2.Lerp(meltetroCam.CameraShift, new Vector2(-shiftX,shiftY), 0.25f);
        }
        else {
            meltetroCam.CameraShift=Vector2.Lerp(meltetroCam.CameraShift, new Vector2(0, shiftY), 0.25f);
        }
    }

    public void AddLeftJump() {
        // Raw difference of euler angles, not wrapped as DeltaAngle is, so yaw 350 against 10 is
        // stored as 340.
        leftJumps.Add(SensorHelper.rotation.eulerAngles.y-initialCameraShift.eulerAngles.y);
        Debug.Log("Added shiftX = " + (SensorHelper.rotation.eulerAngles.y-initialCameraShift.eulerAngles.y) + " to leftJumps");
    }

    public void AddRightJump() {
        rightJumps.Add(SensorHelper.rotation.eulerAngles.y-initialCameraShift.eulerAngles.y);
        Debug.Log("Added shiftX = " + (SensorHelper.rotation.eulerAngles.y-initialCameraShift.eulerAngles.y) + " to rightJumps");
    }

    /// <summary>
    /// Clears only the recorded jumps; the reference rotation is kept.
    /// </summary>
    public void ResetCalibration() {
        leftJumps.Clear();
        rightJumps.Clear();
    }
}
