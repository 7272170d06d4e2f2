/*
 * Bobs an object around a slightly randomized rest point with a spring pull back toward it, and
 * damps it when it strays too far. It tilts the object in proportion to its current acceleration,
 * so the tilt follows the motion.
 */
using UnityEngine;

public class Float : MonoBehaviour
{

    private Vector3 acceleration, velocity, startPos, startRot;
    // Start is called before the first frame update
    void Start()
    {
        // Each axis is shifted by up to ±0.03, so identical objects do not bob in step.
        startPos = transform.position + new Vector3(0.03f * (Random.value - 0.5f) * 2, 0.03f * (Random.value - 0.5f) * 2,
                            0.03f * (Random.value - 0.5f) * 2);
        startRot = transform.rotation.eulerAngles;
    }

    void FixedUpdate()
    {
        transform.position += velocity;
        velocity += acceleration;
        acceleration = -(transform.position - startPos) / 10000;

        // The limit is the length of (0.1, 0.1, 0.1), about 0.173; beyond it the velocity loses
        // 10% each step.
        if (Vector3.Distance(startPos, transform.position) > new Vector3(0.1f, 0.1f, 0.1f).magnitude)
        {
            velocity = velocity * 0.9f;
        }

        // The acceleration is 1/10000 of the offset, so it is scaled by a million for the tilt: an
        // offset of 0.01 gives 1e-6, which becomes a 1-degree tilt.
        transform.rotation = Quaternion.Euler(startRot.x + (acceleration.x * 1000000), startRot.y + (acceleration.y * 1000000), startRot.z + (acceleration.z * 1000000));
    }
}
