/*
 * Makes a crab jump once the player comes within distanceToPlayerBeforeJump. The jump starts the
 * fidget animation and a looping click sound, and both stop three seconds later. Keys A, B and C
 * and the ResetAnimation flag scrub the clip for testing. Restart clears the jump flag so the crab
 * can jump again.
 */
using UnityEngine;

public class CrabController : MonoBehaviour {

    Transform player;

    public bool hasJumped;

    Rigidbody rb;

    public float distanceToPlayerBeforeJump;

    public Vector3 jumpVelocity;
    public Vector3 jumpTorque;

    public bool hasPlayedSound;

	public bool ResetAnimation;

	private AudioSource crabClickSound;

	public float animTimer;

	public Animation anim;

	void Start () {	
		anim = transform.GetChild(0).GetComponent <Animation>();
		anim.Stop();

		crabClickSound = GetComponent<AudioSource>();

		player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {

		// Counts down the 3 seconds set at the jump. Setting the clip speed to zero freezes the
		// pose where it stopped.
		if(animTimer > 0.0f) {
			animTimer -= Time.deltaTime;
			if(animTimer <= 0.0f) {

				anim["CrabFidgeting"].speed = 0.0f;
				crabClickSound.Stop ();
			}
		}

		if(Input.GetKey(KeyCode.A))
		{
			anim["CrabFidgeting"].time = 0.0f;
			anim.Sample();

			Debug.Log ("A");

		}
		if(Input.GetKey(KeyCode.B))
		{
			anim["CrabFidgeting"].time = 0.5f;
			anim.Sample();

			Debug.Log ("B");
		}
		if(Input.GetKey(KeyCode.C))
		{
			anim["CrabFidgeting"].time = 1.0f;
			anim.Sample();

			Debug.Log ("C");
		}

        // DEBUG STUFF
		if(ResetAnimation) {
			ResetAnimation = false;
			Debug.Log ("Animation reset");
			 anim["CrabFidgeting"].time = 0.0f;
		}

        if(!hasJumped) 
        {
            // Uses the same distance as the jump test below, so the animation and the jump begin
            // in the same frame.
            if(Vector3.Distance(transform.position, player.position) < distanceToPlayerBeforeJump * 1.0f && !hasPlayedSound)
			{
				hasPlayedSound = true;
				if(anim == null) {

					anim = transform.GetChild(0).GetComponent <Animation>();
				}
				anim.Play();

				anim["CrabFidgeting"].speed = 1.0f;
				anim["CrabFidgeting"].time = 0.0f;
			}

            if (Vector3.Distance(transform.position, player.position) < distanceToPlayerBeforeJump)
            {
				crabClickSound.loop = true;
				crabClickSound.Play ();

				animTimer = 3.0f;

                hasJumped = true;
                rb.velocity = jumpVelocity;
                rb.AddTorque(jumpTorque);
            }
        }
        
        if(hasJumped)
        {
            // Adds a constant upward push every frame after the jump, on top of gravity.
            rb.AddForce(0, 1, 0);
        }

	}

	public void Restart()
	{
		hasJumped = false;
		crabClickSound.Stop();
	}
}
