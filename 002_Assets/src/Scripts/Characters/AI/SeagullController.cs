using UnityEngine;

/// <summary>
/// Drives one seagull each physics step once the game has started. It approaches the player and
/// dives, climbs back to its start height after dropping below diveDepth, then flies away flat
/// along -z.
/// </summary>
public class SeagullController : MonoBehaviour
{

    private Transform player;

    public bool hitWater = false;
    public bool playedSound = false;
    public bool playedCallSound = false;
    private float waterHeight;

    public float barrelRollTimer = 0f;

    private GameController gameController;

	private float startY;
    private float flightHeight;
    private float diveDepth;

    private AudioSource[] audioSources;
    private AudioSource seagullSound, flapWingsSound1, flapWingsSound2, flapWingsSound3, seagullCallSound;

    private Transform leftWing, rightWing;
    private float wingFlap = 0f, flapSoundTimer = 0f;
    private float wingFlapDir = 1f;

    // Start is called before the first frame update
    void Start()
    {
        TransformUtils transformUtils = new TransformUtils();
        rightWing = transformUtils.GetChildByName("RightWing", transform);
        leftWing = transformUtils.GetChildByName("LeftWing", transform);

        // Expects at least five AudioSource components on this object, in this order: cry, three
        // flap variants, call. With fewer, the indexing throws.
        audioSources = GetComponents<AudioSource>();
        seagullSound = audioSources[0];
        flapWingsSound1 = audioSources[1];
        flapWingsSound2 = audioSources[2];
        flapWingsSound3 = audioSources[3];
        seagullCallSound = audioSources[4];

		startY = transform.position.y;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        gameController = player.GetComponent<GameController>();
        waterHeight = GameObject.FindGameObjectWithTag("SeaSurface").transform.position.y;

        flightHeight = startY - waterHeight;
        // Half the sea surface height, e.g. a surface at y = 4 gives diveDepth 2. The bird counts
        // as in the water only once it sinks below this.
        diveDepth = waterHeight / 2f;
    }

    void Update()
    {

        if (flapSoundTimer > 0f)
        {
            flapSoundTimer -= Time.deltaTime;
        }
    }
    
    void FixedUpdate()
    {

        if (gameController.gameStarted)
        {
            
            if (hitWater)
            {
                // In FixedUpdate, Time.deltaTime is the fixed step, so this counts seconds since
                // water contact. The roll below starts 8 s after contact.
                barrelRollTimer += Time.deltaTime;
            }

            // start barrel roll animation
            if (barrelRollTimer > 8f)
            {

                // bird starts rotating around its x axis until the bird has flipped completely
                transform.Rotate(new Vector3(-100 * Time.deltaTime, 0f, 0f));
                // Unity reports eulerAngles.x in 0..360, so a negative pitch reads as 360 minus
                // its size. The band 180..330 means tipped back by more than 30 degrees.
                if (transform.rotation.eulerAngles.x > 180f)
                {
                    if (transform.rotation.eulerAngles.x < 330f)
                    {
                        // the user stops riding the bird
                        transform.GetComponent<BoxCollider>().enabled = false;
                        player.GetComponent<PlayerController>().riding = null;
                    }
                }
            }

            // bird hits the water
            if (transform.position.y < diveDepth)
            {
                hitWater = true;
            }

            // the bird is still in the air
            if (!hitWater)
            {
                // The call plays once per bird, when it comes within 8 units (16 / 2) of the
                // player along z.
                if (!playedCallSound)
                {
                    if (Mathf.Abs(transform.position.z - player.position.z) < 16f / 2f) {
                        playedCallSound = true;
                        seagullCallSound.Play();
                    }
                }

                // if the bird is about to hit the water, play its cry
                if (!playedSound)
                {
                    // The cry plays once, as the bird drops below 1 unit above the sea surface.
                    if (transform.position.y < waterHeight + 1)
                    {
                        seagullSound.Play();
                        playedSound = true;
                    }
                }

                // if the user is passing them by, just dive
                if (Mathf.Abs(transform.position.z - player.position.z) < 1f)
                {
                    // z velocity is slower than dive, so that it drops behind the user
                    transform.position += new Vector3(0, -8 * Time.deltaTime, -3 * Time.deltaTime);
                    // dive() only sets rotation and wings; the position change is done above.
                    dive();
                }
            }

			// the bird has hit the water and needs to flyup and leave the scene
            else if (transform.position.y < startY)
            {
                // Climbs at 5 units/s while drifting back at 2 units/s until it is at or above
                // startY.
                transform.position += new Vector3(0, 5 * Time.deltaTime, -2 * Time.deltaTime);
                flyUp();
            }
			// the bird is already above the water and just needs to fly away flat
            else
            {
                transform.position += new Vector3(0, 0, -6 * Time.deltaTime);
                flyFlat();
            }
        }
    }

    /// <summary>
    /// One flap sound at most every 0.1 s. The timer is counted down in Update, so it runs on frame
    /// time.
    /// </summary>
    private void playFlapSound()
    {
        if(flapSoundTimer <= 0f)
        {
            Debug.Log("playing flap sound");
            // The int overload of Random.Range excludes the max, so this picks 0, 1 or 2.
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0:
                    flapWingsSound1.Play();
                    break;
                case 1:
                    flapWingsSound2.Play();
                    break;
                case 2:
                    flapWingsSound3.Play();
                    break;
            }
            flapSoundTimer = 0.1f;
        }
    }
	
	/// <summary>
	/// Starts wings flapping and tilts upwards
	/// </summary>
    private void flyUp()
    {
        float speed = 2f;
        Quaternion targetDir = Quaternion.Euler(0, 90, 30);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetDir, Time.deltaTime * speed);

        // wingFlap moves by a fixed amount per physics step, not scaled by time. Up at +1 (later
        // +2), down at -4, reversing past ±20; the sound plays at each top turn.
        wingFlap += wingFlapDir;
        if(wingFlap > 20f)
        {
            playFlapSound();
            wingFlapDir = -4f;
        }
        if(wingFlap < -20f)
        {
            wingFlapDir = 2f;
        }
        rightWing.localRotation = Quaternion.Euler(wingFlap, 0f, 0f);
        leftWing.localRotation = Quaternion.Euler(-wingFlap, 0f, 0f);
    }
	
	/// <summary>
	/// Starts wings flapping and bird is flying horizontally
	/// </summary>
    private void flyFlat()
    {
        float speed = 2f;
        Quaternion targetDir = Quaternion.Euler(0, 90, 0);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetDir, Time.deltaTime * speed);
        // Shallower, slower beat than flyUp: ±10 limits, -1.5 down, +1 up. wingFlapDir is shared,
        // so the first stroke keeps whatever direction the last phase left.
        wingFlap += wingFlapDir;
        if (wingFlap > 10f)
        {
            wingFlapDir = -1.5f;
            playFlapSound();
        }

        if (wingFlap < -10f)
        {
            wingFlapDir = 1f;
        }
        rightWing.localRotation = Quaternion.Euler(wingFlap, 0f, 0f);
        leftWing.localRotation = Quaternion.Euler(-wingFlap, 0f, 0f);
    }
	
	/// <summary>
	/// Starts wings flapping and bird is flying downwards
	/// </summary>
    private void dive()
    {
        float speed = 2f;
        Quaternion targetDir = Quaternion.Euler(0, 90, -50);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetDir, Time.deltaTime * speed);
        // Folds both wings to 83 degrees about y, overriding any flap angle.
        rightWing.localRotation = Quaternion.Euler(0f, 83f, 0f);
        leftWing.localRotation = Quaternion.Euler(0f, -83f, 0f);
    }
}
