/*
 * Adds fin animation and a death roll to a Flop. Start finds the four fin children by name and
 * stores their starting rotations. Each Update runs the base update, wiggles while the game is
 * running, decays the fin spread and applies it to every fin as opposite yaw offsets on the left
 * and right sides. Jump sets the spread to its peak.
 */
using UnityEngine;

public class TurtleFlop : Flop {

    /// <summary>
    /// Fin spread in degrees. It starts at 0, is set to 100 by Jump, and falls at 100 per second
    /// until it reaches 40 or less, where it stays; from 100 that takes about 0.6 s.
    /// </summary>
    float finDir;

    Transform body;

    Transform frontLeftFin;
    Transform frontRightFin;

    Transform rearLeftFin;
    Transform rearRightFin;

    Quaternion initRearLeftFinDir;
    Quaternion initRearRightFinDir;

    Quaternion initFrontLeftFinDir;
    Quaternion initFrontRightFinDir;
    // Use this for initialization
    void Start() {
        base.Start();


        // All four fins must be direct children with these exact names, because their rotations
        // are read straight after this loop.
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild(i).name == "RearLeftFin") {
                rearLeftFin = transform.GetChild(i);
            }
            else if (transform.GetChild(i).name == "RearRightFin") {
                rearRightFin = transform.GetChild(i);
            }
            else if (transform.GetChild(i).name == "FrontLeftFin") {
                frontLeftFin = transform.GetChild(i);
            }
            else if (transform.GetChild(i).name == "FrontRightFin") {
                frontRightFin = transform.GetChild(i);
            }
        }

        // World rotations at start; every later fin angle is an offset from these.
        initRearLeftFinDir = rearLeftFin.rotation;
        initRearRightFinDir = rearRightFin.rotation;
        initFrontLeftFinDir = frontLeftFin.rotation;
        initFrontRightFinDir = frontRightFin.rotation;
    }

    // Update is called once per frame
    void Update() {
        base.Update();
        // Wiggle needs a controller and a game that is not over, but fin decay and placement run
        // in every case.
        if (gameController != null) {
            if (gameController.gameOver == false) {
                Wiggle();
            }
        }

        if (finDir > 40) {
            finDir -= Time.deltaTime * 100;
        }

        
        SetFinDirections();
    }

    /// <summary>
    /// Sets the fin spread to its peak without calling base.Jump.
    /// </summary>
    public override void Jump() {
        finDir = 100;
    }

    void SetFinDirections() {

        // Left fins turn by -finDir and right fins by +finDir from their start angles, so the two
        // sides open as mirror images.
        rearLeftFin.eulerAngles = initRearLeftFinDir.eulerAngles + new Vector3(0, -finDir, 0);
        rearRightFin.eulerAngles = initRearRightFinDir.eulerAngles + new Vector3(0, finDir, 0);
        frontLeftFin.eulerAngles = initFrontLeftFinDir.eulerAngles + new Vector3(0, -finDir, 0);
        frontRightFin.eulerAngles = initFrontRightFinDir.eulerAngles + new Vector3(0, finDir, 0);

    }

    /// <summary>
    /// Rolls bodyZDir toward 80 degrees, at 20 per second below waterHeight and 90 per second above
    /// it; the last frame's step can carry it past 80.
    /// </summary>
    public override void RotateDead() {
        if (bodyZDir < 80) {
            if (transform.position.y < waterHeight) {
                bodyZDir += 20 * Time.deltaTime;
            }
            else {
                bodyZDir += 90 * Time.deltaTime;
            }
        }
    }
}
