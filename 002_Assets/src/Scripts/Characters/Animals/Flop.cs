/*
 * Base behaviour for the player's fish model, a child of the player object. Start reads the
 * GameController, PlayerController and Rigidbody from the parent and the sea height from the
 * SeaSurface-tagged object. Update poses the model from vertical speed, the sway yaw and the roll
 * used when dead. Subclasses override Jump, RotateDead and Wiggle, and FixedUpdate calls
 * RotateDead every step once the game is over.
 */
using UnityEngine;

public class Flop : MonoBehaviour
{

    public Rigidbody rb;
    public float waterHeight;
    public GameController gameController;
    public PlayerController playerController;
    public float bodyZDir;
    public float gravity, drag, jumpForce, swimSpeed;
    public float bodyDir = 4f, bodyDirDir = 0.5f;
    public GameObject RedX, RightEye;

    // Start is called before the first frame update
    public virtual void Start()
    {
        // Random.Range with integers excludes the maximum, so 6 to 9 flips the sway: a 4 in 10
        // chance to start mirrored.
        if (Random.Range(0, 10) > 5)
        {
            bodyDir *= -1;
        }
        // Requires a parent object; both controllers and the Rigidbody are taken from it.
        gameController = transform.parent.GetComponent<GameController>();
        playerController = transform.parent.GetComponent<PlayerController>();

        GameObject seaSurface = GameObject.FindGameObjectWithTag("SeaSurface");
        // Without a SeaSurface object, waterHeight keeps its inspector value.
        if (seaSurface != null)
        {
            waterHeight = seaSurface.transform.position.y;
        }

        rb = transform.parent.GetComponent<Rigidbody>();
    }


    public virtual void Update()
    {
        if (playerController != null)
        {
            if (playerController.riding == null)
            {
                if (Time.timeScale > 0.1f)
                {
                    // Pitch is three times the vertical speed, so falling at 5 units per second
                    // tilts the nose 15 degrees down. The pose is skipped while riding or when
                    // time is nearly stopped.
                    transform.eulerAngles = new Vector3(rb.velocity.y * 3, bodyDir, bodyZDir);
                }
            }

        }
    }

    public virtual void Jump()
    {

    }

    void FixedUpdate()
    {
        if (gameController != null)
        {
            if (gameController.gameOver)
            {
                RotateDead();
            }
        }
    }

    public virtual void RotateDead()
    {
    }

    /// <summary>
    /// Each call moves bodyDir by bodyDirDir and pushes bodyDirDir 0.2 back toward the side
    /// opposite bodyDir's sign, giving a sway around zero.
    /// </summary>
    public virtual void Wiggle()
    {
        if (Time.timeScale > 0.1f)
        {
            // swim
            bodyDir += bodyDirDir;
            if (bodyDir > 0)
            {
                bodyDirDir -= 0.2f;
            }
            if (bodyDir < 0)
            {
                bodyDirDir += 0.2f;
            }
        }
    }

    /// <summary>
    /// Same sway as Wiggle(), but the caller sets how hard it is pulled back; a larger wiggleSpeed
    /// gives a faster, narrower swing.
    /// </summary>
    public virtual void Wiggle(float wiggleSpeed)
    {
        if (Time.timeScale > 0.1f)
        {
            // swim
            bodyDir += bodyDirDir;
            if (bodyDir > 0)
            {
                bodyDirDir -= wiggleSpeed;
            }
            if (bodyDir < 0)
            {
                bodyDirDir += wiggleSpeed;
            }
        }
    }
}
