/*
 * Drives a shark that reacts to how far the player is. It plays its sound once when a point one
 * unit ahead of it in z comes within 5 units of the player. Within 3 units it moves toward the
 * player's height and forward in z, both limited to a band around its starting position. Start
 * caches the audio source, the first child's Animation, the Rigidbody and the named child parts,
 * and seeds the counters that FixedUpdate advances each step for the swim sway and fin angle.
 */
using UnityEngine;

public class SharkController : MonoBehaviour
{

    private AudioSource[] audioSources;
    private AudioSource sharkSound;
    private Transform player;
    private Transform body, tail, rearFin, topFin, rightFin, leftFin, head, nose, mouth;
    private float finDir, bodyDir, bodyDirDir, waterHeight;

    private Rigidbody rb;

    private Vector3 startPos;

    private Animation anim;

    public bool playedSound;
    // Start is called before the first frame update
    void Start()
    {
        // Expects an Animation component on the first child.
        anim = transform.GetChild(0).GetComponent<Animation>();

        audioSources = GetComponents<AudioSource>();
        sharkSound = audioSources[0];

        startPos = transform.position;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        // The water height is a fixed value here rather than read from the SeaSurface object.
        waterHeight = 3f;

        rb = GetComponent<Rigidbody>();

        finDir = 0;
        bodyDir = 2;
        bodyDirDir = 0.3f;

        // Matches direct children only, by exact name; any part that is not found stays null, and
        // a later child with the same name overwrites an earlier one.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "SharkBody")
            {
                body = transform.GetChild(i);
            }
            if (transform.GetChild(i).name == "SharkTail")
            {
                tail = transform.GetChild(i);
            }
            if (transform.GetChild(i).name == "SharkTailFin")
            {
                rearFin = transform.GetChild(i);
            }
            if (transform.GetChild(i).name == "SharkLeftFin")
            {
                leftFin = transform.GetChild(i);
            }
            if (transform.GetChild(i).name == "SharkRightFin")
            {
                rightFin = transform.GetChild(i);
            }
            if (transform.GetChild(i).name == "SharkHead")
            {
                head = transform.GetChild(i);
            }
            if (transform.GetChild(i).name == "SharkHead")
            {
                head = transform.GetChild(i);
            }
            if (transform.GetChild(i).name == "SharkMouth")
            {
                mouth = transform.GetChild(i);
            }
        }
    }

    void FixedUpdate()
    {
        // The +1 z offset measures distance from a point just ahead of the shark.
        if (Vector3.Distance(transform.position + new Vector3(0, 0, 1), player.position) < 5f)
        {
            if (!playedSound)
            {
                // The flag is set before the sound plays and is not cleared here, so each shark
                // plays it once unless another script resets the public field.
                playedSound = true;
                sharkSound.Play();
            }
        }
        if (Vector3.Distance(transform.position + new Vector3(0, 0, 1), player.position) < 3f)
        {
            int x = 0;
            int y = 0;
            int z = 0;
            // Vertical chase only continues while the shark stays within 4 units of its start
            // height: with startPos.y = 0, a shark at 3.5 below a player at 5 moves up at 1 unit
            // per second until it passes 4.
            if (transform.position.y < player.position.y)
            {
                if (transform.position.y < startPos.y + 4)
                {
                    y = 1;
                }
            }
            if (transform.position.y > player.position.y)
            {
                if (transform.position.y > startPos.y - 4)
                {
                    y = -1;
                }
            }

            // Moves forward at 4 units per second until it is 5 units past its start z; x never
            // changes.
            if (transform.position.z < startPos.z + 5)
            {
                z = 4;
            }
            transform.position += new Vector3(x, y, z) * Time.deltaTime;
        }

        // swim
        bodyDir += bodyDirDir;
        // The sway acts like a spring around zero: from bodyDir 2 and step 0.3, bodyDir goes 2.3,
        // 2.4, 2.3, 2.0 as the step goes 0.1, -0.1, -0.3, -0.5.
        if (bodyDir > 0)
        {
            bodyDirDir -= 0.2f;
        }
        if (bodyDir < 0)
        {
            bodyDirDir += 0.2f;
        }

        // The fin angle rises at 100 degrees per second and stops once it reaches 70, possibly
        // overshooting by one step.
        if (finDir < 70)
        {
            finDir += Time.deltaTime * 100;
        }
    }
}
