/*
 * Moves a seagull along negative z every physics step once the game has started. When it gets
 * within 10 units ahead of the player, or falls behind the player, it drops and pitches downward
 * until it passes the dive depth, then climbs back to its starting height. After more than 12
 * seconds in the water it rolls about its x axis, and partway through the flip it disables its box
 * collider and clears the player's riding reference.
 */
using UnityEngine;

public class SeagullDive : MonoBehaviour
{

    private Transform player;

    public bool hitWater = false;
    private float waterHeight;

    public float barrelRollTimer = 0f;

    private GameController gameController;

	private float startY;
    private float flightHeight;
    private float diveDepth;

    // Start is called before the first frame update
    void Start()
    {
		startY = transform.position.y;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        gameController = player.GetComponent<GameController>();
        waterHeight = GameObject.FindGameObjectWithTag("SeaSurface").transform.position.y;

        flightHeight = startY - waterHeight;
        // Half of the sea surface's y value is used as the dive threshold: with the surface at y =
        // 4, the bird counts as in the water once it falls below y = 2.
        diveDepth = waterHeight / 2f;
    }

    void FixedUpdate()
    {

        if (gameController.gameStarted)
        {
            if (hitWater)
            {
                // hitWater is never reset in this class, so once set the timer keeps growing and
                // the roll continues for as long as the game runs.
                barrelRollTimer += Time.deltaTime;
            }
            // start barrel roll animation
            if (barrelRollTimer > 12f)
            {
                transform.Rotate(new Vector3(-100 * Time.deltaTime, 0f, 0f));
                // The two checks pass once the reported x angle lies between 180 and 330 degrees,
                // which happens only after the negative pitch has wrapped below zero and gone more
                // than 30 degrees past it.
                if (transform.rotation.eulerAngles.x > 180f)
                {
                    if (transform.rotation.eulerAngles.x < 330f)
                    {
                        // Disabling the collider first stops the bird from being hit again once it
                        // no longer carries the player.
                        transform.GetComponent<BoxCollider>().enabled = false;
                        player.GetComponent<PlayerController>().riding = null;
                    }
                }
            }

            // bird dives into the water
            if (transform.position.y < diveDepth)
            {
                hitWater = true;
            }

            // This z drift of 4 units per second applies in every state, on top of the dive and
            // climb offsets below.
            transform.position += new Vector3(0, 0, -4 * Time.deltaTime);
            if (!hitWater)
            {
                // The difference is signed, so the dive also runs whenever the bird is behind the
                // player, not only when it is within 10 units ahead.
                if (transform.position.z - player.position.z < 10f)
                {
                    transform.position += new Vector3(0, -8 * Time.deltaTime, -3 * Time.deltaTime);
                    // Sets the pitch outright each step instead of easing toward it, so the bird
                    // snaps to 60 degrees on the first dive step.
                    transform.rotation = Quaternion.Euler(60, 0, 0);
                }

            }
            else
            {
                // Climbs at 5 units per second until it reaches its starting height, then only
                // drifts along z.
                if (transform.position.y < startY)
                {
                    transform.position += new Vector3(0, 5 * Time.deltaTime, -2 * Time.deltaTime);
                }
                else
                {
                    transform.position += new Vector3(0, 0, -2 * Time.deltaTime);
                }
                transform.rotation.eulerAngles.Set(0, 0, 0);
            }

        }
    }
}
