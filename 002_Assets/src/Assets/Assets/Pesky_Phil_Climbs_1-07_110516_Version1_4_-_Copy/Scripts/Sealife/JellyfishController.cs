/*
 * Animates a jellyfish that pulses its body between contracted and expanded shapes while bobbing
 * within half a unit of its start height. It flashes a zap light and sound the first time the
 * object named PlayerFish hits it. Only voxel models get the pulsing and vertical motion; the
 * direction reversal and zap run for every model.
 */
using UnityEngine;

public class JellyfishController : MonoBehaviour {

	float floatDir;
	float zapTimer;

	GameObject seaSurface;

	public bool isVoxelModel;

	private AudioSource[] audioSources;

	private AudioSource zapSound;

	public bool playedZap;

	Transform zapLight;

	Vector3 initialBodyScale;

	Vector3 pumpBodyScale;
	Vector3 expandBodyScale;


	private Vector3 startPos;

	private enum JellyFishState { pumping, expanding }
	private JellyFishState jellyFishState;
	Transform body;


	// Use this for initialization
	void Start () {

		// About half start in the expanding phase.
		if(Random.value > 0.5f) {
			jellyFishState = JellyFishState.expanding;
		}

		startPos = transform.position;

		body = transform.GetChild(0);
		initialBodyScale = body.localScale;

		// For a unit scale, pumping aims at (0.7, 1.5, 0.7) and expanding at (1.2, 0.7, 1.2).
		pumpBodyScale = Vector3.Scale(initialBodyScale, new Vector3(0.7f, 1.5f, 0.7f));
		expandBodyScale = Vector3.Scale(initialBodyScale, new Vector3(1.2f, 0.7f, 1.2f));

		TransformUtils transUtils = new TransformUtils();
		zapLight = transUtils.GetChildByName("ZapLight", this.transform);

		if(zapLight != null) {
			zapLight.gameObject.SetActive(false);
		}

		audioSources = GetComponents<AudioSource>();
		if(audioSources.Length > 0) {
			zapSound = audioSources[0];
		}

		floatDir = 0.1f;

		seaSurface = GameObject.FindGameObjectWithTag("SeaSurface");
	}
	
	// Update is called once per frame
	void Update () {

		if(isVoxelModel) {
			if(jellyFishState == JellyFishState.expanding) {
				// Closes a deltaTime fraction of the remaining gap each frame, so it slows near
				// the target; the 0.1 threshold ends the phase.
				body.localScale += (expandBodyScale - body.localScale) * Time.deltaTime;
				if(Vector3.Distance(body.localScale, expandBodyScale) < 0.1f) {
					jellyFishState = JellyFishState.pumping;
				}
				// It sinks only while expanding and rises only while pumping, so vertical travel
				// follows the pulse.
				if(floatDir < 0) {
					transform.position += new Vector3(0, floatDir, 0) * Time.deltaTime;
				}
			}
			
			if(jellyFishState == JellyFishState.pumping) {
				body.localScale += (pumpBodyScale - body.localScale) * Time.deltaTime;
				if(Vector3.Distance(body.localScale, pumpBodyScale) < 0.1f) {
					jellyFishState = JellyFishState.expanding;
				}
				if(floatDir > 0) {
					transform.position += new Vector3(0, floatDir, 0) * Time.deltaTime;
				}
			}
		}

        // Direction reverses at ±0.5 from startPos, then moves at 0.2 units per second.
        if(transform.position.y > startPos.y + 0.5f) {
			floatDir = -0.2f;
		}

		if(transform.position.y < startPos.y - 0.5f) {
			floatDir = 0.2f;
		}

		if(zapTimer >= 0) {
			zapTimer -= Time.deltaTime;
			if(zapTimer <= 0) {
				if(zapLight != null) {
					zapLight.gameObject.SetActive(false);
				}
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		// playedZap is never cleared here, so the zap fires once per object.
		if(col.transform.gameObject.name == "PlayerFish" && !playedZap) {
			playedZap = true;
			if(zapSound != null) zapSound.Play();
			if(zapLight != null) zapLight.gameObject.SetActive(true);
			zapTimer = 0.3f;
		}
	}
}
