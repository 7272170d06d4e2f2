/*
 * Rotates the object each physics step by spin, read as degrees per second about x, y and z.
 */
using UnityEngine;

public class FishWheel : MonoBehaviour
{

    public Vector3 spin;

    void FixedUpdate()
    {

        transform.Rotate((spin.x * Time.deltaTime), spin.y * Time.deltaTime, spin.z * Time.deltaTime);
    }
}
