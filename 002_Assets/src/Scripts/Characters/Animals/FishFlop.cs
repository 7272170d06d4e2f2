/*
 * Adds fin animation to the base Flop fish. Each frame when the game is not paused, it runs the
 * base pose update and wiggles the body while the game is not over. It then sets the side fins
 * from finDir and the rear fin opposite to the body sway. Jump snaps the fins shut by zeroing
 * finDir, after which they reopen at 100 degrees per second up to about 70.
 */
using UnityEngine;

public class FishFlop : Flop
{

    public float finDir;
    private Transform body, leftFin, rightFin, rearFin;

    private Quaternion initLeftFinDir, initRightFinDir;

    public override void Start()
    {
        // The base Start must run first, because it sets gameController and waterHeight, which
        // Update and RotateDead read.
        base.Start();

        TransformUtils transformUtils = new TransformUtils();
        body = transformUtils.GetChildByName("FishBody", transform);
        rearFin = transformUtils.GetChildByName("RearFin", transform);
        leftFin = transformUtils.GetChildByName("LeftFin", transform);
        rightFin = transformUtils.GetChildByName("RightFin", transform);

        initLeftFinDir = leftFin.rotation;
        initRightFinDir = rightFin.rotation;
    }

    public override void Update()
    {
        if (Time.timeScale > 0f)
        {

            // Runs inside the pause check, so the base pose is also frozen at timeScale 0.
            base.Update();
            if (gameController != null && !gameController.gameOver)
            {

                // swim
                Wiggle();
            }
            if (finDir < 70)
            {
                finDir += Time.deltaTime * 100;
            }
            // Runs even after game over, so the fins keep the angle they reached.
            SetFinDirections();
        }
    }

    public override void Jump()
    {
        finDir = 0;
    }

    private void SetFinDirections()
    {
        leftFin.localEulerAngles = new Vector3(0, finDir, 0);
        rightFin.localEulerAngles = new Vector3(0, -finDir, 0);
        // The rear fin turns against the body's yaw, so the tail swings the other way from the
        // head.
        rearFin.localEulerAngles = new Vector3(0, -bodyDir, 0);
    }

    public override void RotateDead()
    {
        // When dead, the fish rolls onto its side at 20 degrees per second below the water line or
        // 90 above it, and stops once past 80.
        if (bodyZDir < 80f)
        {
            if (transform.position.y < waterHeight)
            {
                bodyZDir += 20f * Time.deltaTime;
            }
            else bodyZDir += 90f * Time.deltaTime;
        }
    }
}
