// Stand-in for the GalraZo display SDK, the renderer of the phone's multi-view 3D screen (not rebuilt): plain values.
using UnityEngine;

namespace GalraZo
{
    public class MeltetroCamera : MonoBehaviour
    {
        public float BaselineScaling;
        public Vector2 CameraShift;
    }

    public struct MeltetroStateDecorators
    {
        public Vector2 AdaptFOV;
    }

    public class MeltetroDisplay
    {
        public static MeltetroDisplay Instance = new MeltetroDisplay();
        public MeltetroStateDecorators Decorators;
    }

    public class DisplayConfig { }
}

// Stand-in for the phone's rotation sensor; the host sets the device's rotation.
public static class SensorHelper
{
    public static bool gotFirstValue { get; private set; }
    public static Quaternion rotation = Quaternion.identity;

    public static void ActivateRotation() { }

    public static void FetchValue() { gotFirstValue = true; }

    internal static void Reset()
    {
        gotFirstValue = false;
        rotation = Quaternion.identity;
    }
}
