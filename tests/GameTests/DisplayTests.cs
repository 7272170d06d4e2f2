/*
 * Checks the camera side of the display through the shared test scene. It covers the main camera's
 * field of view and baseline for each screen orientation, both smoothed and instant following of
 * the player, and tilt-driven view peeling with its labels and calibration. It also covers the
 * disparity buttons and label, which read and write the saved "Baseline" preference. Each test
 * builds helper objects with Place and Button3D, advances time through Host, and reads the results
 * back from components and label texts.
 */
using GalraZo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DisplayTests : SceneTest
{
    /// <summary>
    /// Both properties look the component up again on every access, so each read reflects the main
    /// camera as it is at that moment.
    /// </summary>
    Camera Cam => scene.MainCamera.GetComponent<Camera>();
    MeltetroCamera Meltetro => scene.MainCamera.GetComponent<MeltetroCamera>();

    [Fact]
    public void TheCameraFollowsThePlayerWithTheFieldOfViewAndBaselineOfTheOrientation()
    {
        // These are the values before any orientation change; the baseline is compared to four
        // decimals because 3 * 0.56f is not exact in float.
        Assert.Equal(21, Cam.fieldOfView);
        Assert.Equal(3 * 0.56f, Meltetro.BaselineScaling, 4);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // The camera-to-player offset is taken before the player moves, so the later checks test
        // that following keeps this same offset.
        Vector3 offset = scene.MainCamera.transform.position - PlayerPosition;
        scene.Player.transform.position += new Vector3(0, 2, -10);
        // Three seconds let the smoothed follow catch up to within 0.1, whereas
        // ResetCameraPosition below must land on the exact offset at once.
        Host.Seconds(3);
        Assert.Equal(12, Cam.fieldOfView);
        Assert.Equal(3, Meltetro.BaselineScaling);
        Assert.InRange(Vector3.Distance(PlayerPosition + offset, scene.MainCamera.transform.position), 0, 0.1f);

        scene.Player.transform.position += new Vector3(0, 0, -10);
        scene.GameOver.cameraFollow.ResetCameraPosition();
        Assert.Equal(PlayerPosition + offset, scene.MainCamera.transform.position);

        CameraController controller = Place("Camera Controller", new Vector3(0, 10, 0)).AddComponent<CameraController>();
        controller.player = scene.Player.transform;
        CameraMovement movement = Place("Camera Movement", Vector3.zero).AddComponent<CameraMovement>();
        movement.start = Place("Start", new Vector3(-10, 0, 0)).transform;
        movement.end = Place("End", new Vector3(10, 0, 0)).transform;
        Host.Frame();
        // The controller starts at height 10; a 2-unit rise of the player must show up as a 1-unit
        // rise of the controller one frame later.
        scene.Player.transform.position += new Vector3(0, 2, 0);
        float y = controller.transform.position.y;
        Host.Frame();
        Assert.Equal(y + 1, controller.transform.position.y, 3);
        Host.Seconds(0.5f);
        Assert.InRange(movement.transform.position.x, -9, 9);
        // Start (-10,0,0) and end (10,0,0) both lie 14.142, about 10√2, from (0,10,0); half a
        // second in, x is inside -9..9 yet that distance is unchanged, so the object is not on the
        // straight segment between the ends.
        Assert.Equal(14.142f, Vector3.Distance(new Vector3(0, 10, 0), movement.transform.position), 2);
        // 0.5 plus 0.6 seconds is past the move's end, where the position must equal the end
        // exactly.
        Host.Seconds(0.6f);
        Assert.Equal(movement.end.position, movement.transform.position);
    }

    [Fact]
    public void TiltTurnsIntoCameraShiftAndAdaptFOVWhilePeelingIsOn()
    {
        Text xtilt = Place("Tilt Label", Vector3.zero, typeof(Text)).GetComponent<Text>();
        xtilt.gameObject.AddComponent<TiltLabel>().the = scene.Tilt;
        Text view = Place("View Label", Vector3.zero, typeof(Text)).GetComponent<Text>();
        ViewLabelAdjustedForPeeling viewLabel = view.gameObject.AddComponent<ViewLabelAdjustedForPeeling>();
        viewLabel.the = scene.Tilt;
        viewLabel.viewNumber = 2;
        Text fovLabel = Place("FOV Label", Vector3.zero, typeof(Text)).GetComponent<Text>();
        TiltLabel fov = fovLabel.gameObject.AddComponent<TiltLabel>();
        fov.the = scene.Tilt;
        fov.labelToShow = TiltLabel.LabelToShow.adaptFOV;
        // A yaw of -45 degrees is read back as a tilt of 45.00 and a delta-y of 45 in the labels.
        SensorHelper.rotation = Quaternion.Euler(0, -45, 0);
        Host.Seconds(1.2f);

        Assert.Equal(0, scene.Tilt.initialCameraShift.eulerAngles.y, 3);
        Assert.Equal("TILT: 45.00", scene.Tilt.tiltLabel.text);
        Assert.Equal(-6, scene.Tilt.newAdaptFOVX);
        Assert.Equal(-6, MeltetroDisplay.Instance.Decorators.AdaptFOV.x);
        Assert.InRange(Meltetro.CameraShift.x, -15.01f, -14.9f);
        Assert.Equal("VIEW -4", view.text);
        Assert.Equal("Adapt FOV: -6", fovLabel.text);
        Assert.Contains("delta-y: 45", xtilt.text);

        scene.Tilt.AddLeftJump();
        scene.Tilt.AddRightJump();
        // The recorded jump angle is the same -45 yaw expressed in 0..360: 360 - 45 = 315.
        Assert.Equal(315, scene.Tilt.leftJumps[0], 3);
        Assert.Single(scene.Tilt.rightJumps);
        scene.Tilt.ResetCalibration();
        Assert.Empty(scene.Tilt.leftJumps);

        scene.Tilt.DisableViewPeeling();
        // Disabling peeling zeroes the decorator's FOV adaptation at once, while the camera shift
        // needs the next second to ease back to zero.
        Assert.Equal(0, MeltetroDisplay.Instance.Decorators.AdaptFOV.x);
        Host.Seconds(1);
        Assert.InRange(Meltetro.CameraShift.x, -0.01f, 0.01f);
        scene.Tilt.EnableViewPeeling();
        Host.Seconds(1);
        Assert.InRange(Meltetro.CameraShift.x, -15.01f, -14.9f);
        // The current sensor rotation becomes the new zero, so the same -45 yaw now reads as a
        // tilt of 0.00.
        scene.Tilt.CalibrateTilt();
        Host.Frame();
        Assert.Equal("TILT: 0.00", scene.Tilt.tiltLabel.text);
    }

    [Fact]
    public void DisparityButtonsAdjustTheSavedBaselineNeverBelowOne()
    {
        TextMesh unsaved = Place("Unsaved Label", Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>();
        unsaved.gameObject.AddComponent<DisparityLabel>();
        Host.Frame();
        // With no saved "Baseline" the label shows 4; the second label, made after saving 2, shows
        // the saved value instead.
        Assert.Equal("4", unsaved.text);
        PlayerPrefs.SetInt("Baseline", 2);
        TextMesh label = Place("Disparity Label", Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh>();
        label.gameObject.AddComponent<DisparityLabel>();
        Host.Frame();
        Assert.Equal("2", label.text);

        GameObject minus = Button3D(typeof(DisparityAdjustButton), Vector3.zero);
        DisparityAdjustButton button = minus.GetComponent<DisparityAdjustButton>();
        button.delta = -1;
        button.baselineLabel = label.gameObject;
        Host.Frame();
        // The baseline is set to 2 so one click at delta -1 brings it to 1; the tap that follows,
        // at 1, must leave it at 1 and store 1 under "Baseline".
        Meltetro.BaselineScaling = 2;
        button.OnClick();
        Assert.Equal(1, Meltetro.BaselineScaling);
        TapOn(minus);
        Assert.Equal(1, PlayerPrefs.GetInt("Baseline"));
        Assert.Equal("1", label.text);

        GameObject cullingRig = Place("Views", Vector3.zero, typeof(Camera));
        // The child cameras are addressed by index: view1 must reach child 0 and view4 child 3
        // within 0.3 seconds.
        for (int i = 0; i < 4; i++) GameScene.Make("View" + i, cullingRig.transform, Vector3.zero, typeof(Camera));
        UIViewCulling culling = cullingRig.AddComponent<UIViewCulling>();
        culling.view1 = 1;
        culling.view4 = 8;
        Host.Seconds(0.3f);
        Assert.Equal(1, cullingRig.transform.GetChild(0).GetComponent<Camera>().cullingMask);
        Assert.Equal(8, cullingRig.transform.GetChild(3).GetComponent<Camera>().cullingMask);
    }
}
