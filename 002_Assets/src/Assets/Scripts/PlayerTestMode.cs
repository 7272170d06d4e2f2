/*
 * A test aid for the player. It turns off gravity in both the game controller and the rigidbody,
 * makes the player invincible, and moves the player 20 units toward negative z on each Left Shift
 * press.
 */
using UnityEngine;

public class PlayerTestMode : MonoBehaviour {
    PlayerController playerController;
    GameController gameController;
    Rigidbody rb;

    // Use this for initialization
    void Start() {
        playerController = GetComponent<PlayerController>();
        gameController = GetComponent<GameController>();
        rb = GetComponent<Rigidbody>();

        gameController.usesGravity = false;
        gameController.invincible = true;
        rb.useGravity = false;
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.LeftShift)) {
            transform.position = transform.position + new Vector3(0, 0, -20);
        }
    }
}
