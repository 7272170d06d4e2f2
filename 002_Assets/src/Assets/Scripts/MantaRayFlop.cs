/*
 * Animates a manta ray on top of Flop. It finds its body, tail and fin pivots by child name and
 * opens the fin angle over time up to 70 degrees. Jump snaps the fins back to 0. When dead, the
 * body rolls over, faster above the water line.
 */
using UnityEngine;

public class MantaRayFlop : Flop {
    float finDir; //Direction of the flop

    Transform body;
    Transform leftFin;
    Transform rightFin;
    Transform tail;

    Quaternion initLeftFinDir;
    Quaternion initRightFinDir;

    void Start() {
        base.Start();
        
        // Only direct children are matched, by exact name; both fin pivots and the tail must
        // exist, because they are used below and in SetFinDirections without null checks.
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild(i).name == "Body") {
                body = transform.GetChild(i);
            }
            else if (transform.GetChild(i).name == "TailPivot") {
                tail = transform.GetChild(i);
            }
            else if (transform.GetChild(i).name == "LeftFinPivot") {
                leftFin = transform.GetChild(i);
            }
            else if (transform.GetChild(i).name == "RightFinPivot") {
                rightFin = transform.GetChild(i);
            }
        }

        initLeftFinDir = leftFin.rotation;
        initRightFinDir = rightFin.rotation;
    }

    // Update is called once per frame
    void Update() {
        base.Update();

        if (gameController != null && !gameController.gameOver) {
            Wiggle();
        }

        // The fin angle grows at 100 degrees per second and stops once it reaches 70, so after
        // Jump it takes about 0.7 s to reopen.
        if (finDir < 70) {
            finDir += Time.deltaTime * 100;
        }

        SetFinDirections();
    }

    public override void Jump() {
        finDir = 0;
    }

    void SetFinDirections() {
        leftFin.eulerAngles = new Vector3 (0, finDir, 0);
        rightFin.eulerAngles = new Vector3 (0, -finDir, 0);
        // The tail turns against the body's wiggle angle from Flop, offset by -90 degrees.
        tail.eulerAngles = new Vector3 (0, -90-bodyDir, 0);
    }

    public override void RotateDead() {
        // The death roll stops once it reaches 80 degrees. It turns at 20 degrees per second below
        // waterHeight and 90 above, so from 0 underwater it takes about 4 s.
        if (bodyZDir < 80) {
            if (transform.position.y < waterHeight) {
                bodyZDir += 20 * Time.deltaTime;
            } else {
                bodyZDir += 90 * Time.deltaTime;
            }
        }
    }
}
