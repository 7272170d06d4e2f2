/*
 * Squid variant of Flop that adds a swim pulse: Jump squashes the tentacle group, shortens the
 * body along z and swings the fins. Update runs the base update and then eases all three back
 * every frame. Start finds the body as the first child, the fins under it and the tentacle group
 * by name.
 */
using UnityEngine;

public class SquidFlop : Flop {

    Transform tentaclesPivot;
    Transform[] tentacles;
    float tentacleDir;
    float tentacleDirDir;
    enum PulsePhase { push, expand }
    PulsePhase pulsePhase;
    Vector3 startScale;
    Vector3 tentaclesScale;
    Vector3 tentaclesStartScale;
    Vector3 tentaclesPushScale;
    Quaternion[] startRotation;
    Transform body;
    Transform rightFin;
    Transform leftFin;

    float bodyScale = 1;

	// Use this for initialization
	void Start () {

        body = transform.GetChild(0);
        startScale = body.localScale;

        pulsePhase = PulsePhase.push;

        tentacleDir = 0;
        tentacleDirDir = 50;

        base.Start();

        TransformUtils tu = new TransformUtils();
        tentaclesPivot = tu.GetChildByName("SquidTentacles", transform);

        rightFin = tu.GetChildByName("RightFin", body);
        leftFin = tu.GetChildByName("LeftFin", body);


        tentacles = new Transform[tentaclesPivot.childCount];
        startRotation = new Quaternion[tentaclesPivot.childCount];

        for (int i = 0; i < tentaclesPivot.childCount; i++)
        {
            tentacles[i] = tentaclesPivot.GetChild(i);
            startRotation[i] = tentacles[i].rotation;
        }

        tentaclesStartScale = tentaclesPivot.localScale;
        // The push shape is half the width and height, with 1.3 times the depth.
        tentaclesPushScale = Vector3.Scale(tentaclesStartScale, new Vector3(0.5f, 0.5f, 1.3f));
    }
	
	// Update is called once per frame
	void Update ()
    {
        base.Update();

        if (bodyScale < 1)
        {
            // From the 0.7 set by Jump, the body regains full length at one third per second, in
            // about 0.9 s.
            bodyScale += Time.deltaTime / 3;
        }

        body.localScale = Vector3.Scale(startScale, new Vector3(1, 1, bodyScale));


        if (tentacleDir < 10)
        {
            // The fins swing from −10 to 10 degrees at 50 per second, taking 0.4 s, mirrored on
            // each side.
            tentacleDir += Time.deltaTime * 50;
        }

        rightFin.localRotation = Quaternion.Euler(0, 0, -tentacleDir);
        leftFin.localRotation = Quaternion.Euler(0, 0, tentacleDir);

        // Closes 2·deltaTime of the gap each frame. Since tentaclesScale starts at zero, the
        // tentacles grow in from nothing after start.
        tentaclesScale = tentaclesScale + (tentaclesStartScale - tentaclesScale) * Time.deltaTime * 2;

        tentaclesPivot.localScale = tentaclesScale;
    }


    public override void Jump()
    {
        tentaclesScale = tentaclesPushScale;
        bodyScale = 0.7f;
        tentacleDir = -10;
    }
}
