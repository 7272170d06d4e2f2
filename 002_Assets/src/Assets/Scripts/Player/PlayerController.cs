/*
 * Drives the player fish. Update handles jump input, water-crossing sounds, the upward speed cap
 * and splashes, while FixedUpdate handles game-over floating, riding a seagull and forward motion
 * when the level itself does not move. The surface height comes from the object tagged SeaSurface,
 * or 0 if none is found, and it decides jump strength, drag and sounds. Setter overloads let UI
 * sliders tune gravity, drag, jump force and speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public int maxVerticalVelocity = 10;
	public float jumpForce = 400f;
	public Vector3 gravity = Physics.gravity;
	private AudioSource[] audioSources;
	private AudioSource splashSound;
	private AudioSource flopSound;
	private AudioSource breachWaterSound;
	private AudioSource enterWaterSound;
	private float splashSoundTimer;
	public bool paused = false;
	private Rigidbody rb;
	public float drag;
	public float moveSpeed = 3f;
	private float waterHeight;
	public Flop flop;
	private bool wasUnderWaterPreviously;
	public bool levelMoves;
	public Transform dust;
	private Transform splash;
	private ParticleSystem particleSystem;
	private BubbleSpawner bubbleSpawner;
	private GameController gameController;
	public Transform riding;
	public Transform characterModel;
	public bool setVelocity;

	public void SetGravity(float newGravity) {
		gravity = new Vector3(0, newGravity, 0);
	}

	/// <summary>
	/// The slider shows gravity as a positive number, so it is negated here. Unlike the float
	/// overload, this one also applies the value to Physics.gravity at once.
	/// </summary>
	public void SetGravity(Slider slider) {
		gravity = new Vector3(0, -slider.value, 0);
		Physics.gravity = gravity;
	}

	public void SetDrag(float newDrag) {
		drag = newDrag;
	}

	public void SetDrag(Slider slider) {
		drag = slider.value;
	}

	public void SetJumpForce(float newJumpForce) {
		jumpForce = newJumpForce;
	}

	public void SetJumpForce(Slider slider) {
		jumpForce = slider.value;
	}

	public void SetMoveSpeed(Slider slider) {
		moveSpeed = slider.value;
	}

	void Start () {
		audioSources = GetComponents<AudioSource>();
		// Relies on component order: sources 1 to 4 are splash, flop, breach and enter, so at
		// least five sources are needed.
		splashSound = audioSources[1];
		flopSound = audioSources[2];
		breachWaterSound = audioSources[3];
		enterWaterSound = audioSources[4];
		bubbleSpawner = GetComponent<BubbleSpawner>();
		gameController = GetComponent<GameController>();
		Physics.gravity = gravity;
		GameObject sea = GameObject.FindGameObjectWithTag("SeaSurface");
		if (sea != null) {
			waterHeight = sea.transform.position.y;
		}

		TransformUtils tutils = new TransformUtils();
		splash = tutils.GetChildByName("Splash", transform);
		particleSystem = splash.GetComponent<ParticleSystem>();

		rb = GetComponent<Rigidbody>();
	}

	void OnCollisionEnter(Collision col) {
		// Only an object carrying both NonGameOverCollider and SeagullController becomes a ride.
		if (col.transform.GetComponent<NonGameOverCollider>() && col.transform.GetComponent<SeagullController>()) {
			riding = col.transform;
		}
	}

	void FixedUpdate() {
		if (gameController.gameOver) {
			floatOnsurface();
		}

		// if on seagull, move along with seagull
		if (riding != null) {
			if (!gameController.gameOver) {
				transform.position = riding.position + new Vector3(0f, 0.5f, 0f);
			} else {
				// Lerp with t of 1 returns the end point, so the player snaps beside the seagull,
				// 1.6 units along its rotated x axis.
				transform.position = Vector3.Lerp(transform.position, riding.position + riding.rotation * new Vector3(1.6f, 0f, 0f), 1f);
			}
			transform.rotation = riding.rotation * Quaternion.Euler(0f, -90f, 0f);
			// Clearing x and y velocity stops physics from pulling the player off the ride while
			// forward z motion is kept.
			rb.velocity = new Vector3(0f, 0f, rb.velocity.z);
		}

		// if level not moving (i.e. in tunnel), move player forward constantly
		if (!levelMoves) {
			if (!gameController.gameOver) {
				// Forward runs along negative z, and the velocity is overwritten each physics
				// step, which holds the speed at moveSpeed.
				rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, -moveSpeed);
			}
			waterDragForce();
		}
	}

	void Update () {
		// sound effects for breaking through the water
		if (transform.position.y > waterHeight) {
			// wasUnderWaterPreviously starts false, so a player who starts below the surface hears
			// the enter-water sound on the first frame.
			if (wasUnderWaterPreviously == true) {
				breachWaterSound.Play();
				wasUnderWaterPreviously = false;
			}
		} else if (wasUnderWaterPreviously == false) {
			enterWaterSound.Play();
			wasUnderWaterPreviously = true;
		}

		// decrease timer
		if (splashSoundTimer > 0) {
			splashSoundTimer -= Time.deltaTime;
		}

		enforceMaxVelocity();

		// only allow jumping if game is not over
		if (!gameController.gameOver) {
			touchJump();
			controllerJump();
		}

		emitSplash();
	}

	void touchJump() {
		if (!paused && Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				jump();
			}
		}
	}

	void controllerJump() {
		if (Input.GetButtonDown("Jump")) {
			jump();
		}
	}

	void jump() {
		// above water
		if (transform.position.y >= waterHeight) {
			// Out of water the push is much weaker: a jumpForce of 400 gives about 26.7. Below the
			// surface the full force applies and the flop sound plays.
			rb.AddForce(new Vector3(0f, jumpForce/15, 0f));
		} else {
		// under water
			rb.AddForce(new Vector3(0f, jumpForce, 0f));
			flopSound.Play();
		}
		flop.Jump();
		// Jumping off a seagull adds a second full push and lifts the player 0.5 units, and any
		// jump ends riding.
		if (riding != null) {
			rb.AddForce(new Vector3(0f, jumpForce, 0f));
			transform.position = transform.position + new Vector3(0f, 0.5f, 0f);
		}
		riding = null;
	}

	void floatOnsurface() {
		if (transform.position.y < waterHeight) {
			float weight = waterHeight - transform.position.y;
			// Cancels gravity exactly only for unit mass, since AddForce divides by mass. It also
			// adds a lift that grows with depth, so 2 units under gives 0.005 extra.
			rb.AddForce(-gravity + new Vector3(0f, weight / 400f, 0f));
		}
	}

	void enforceMaxVelocity() {
		if (rb.velocity.y > maxVerticalVelocity) {
			rb.velocity = new Vector3(rb.velocity.x, maxVerticalVelocity, rb.velocity.z);
		}
	}

	void emitSplash() {
		if (transform.position.y < waterHeight) {
			if (transform.position.y > waterHeight - 2f) {
				// Splashes happen only within 2 units below the surface while falling faster than
				// 6 units/s. Particles emit every such frame, but the timer limits the sound to
				// once a second.
				if (rb.velocity.y < -6f) {
					particleSystem.Emit(3);
					if (splashSoundTimer <= 0) {
						splashSound.Play();
						splashSoundTimer = 1f;// seconds until it can be played again
					}
				}
			}
		}
	}

	void waterDragForce() {
		if (transform.position.y < waterHeight) {
			// Drag applies only under water, and only while levelMoves is false, since this method
			// is called from that branch.
			rb.drag = drag;
		} else {
			rb.drag = 0f;
		}
	}
}
