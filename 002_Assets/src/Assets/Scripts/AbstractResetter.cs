/*
 * Saves an object's local position and rotation on Awake and restores them on Restart, with any
 * Rigidbody's motion cleared.
 */
using UnityEngine;

public abstract class AbstractResetter : MonoBehaviour {
    Vector3 startPosition;
    Quaternion startRotation;

    protected void Awake() {
        SetStartPosition();
    }

    public void SetStartPosition() {
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
    }

    public virtual void Restart() {
        transform.localPosition = startPosition;
        transform.localRotation = startRotation;
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null) {
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
        // Reactivation comes last, so any OnEnable runs against the restored pose and stopped
        // body.
        gameObject.SetActive(true);
    }
}
