/// <summary>
/// Four sensor sources for rotation, numbered 0 to 3, ranging from a full quaternion down to
/// acceleration alone.
/// </summary>
public enum RotationFallbackType {
    RotationQuaternion = 0,
    OrientationAndAcceleration = 1,
    MagneticField = 2,
    AccelerationOnly = 3
}
