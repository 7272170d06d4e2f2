/*
 * Returns a crab to its pre-jump pose by rewinding the CrabFidgeting clip to its first frame and
 * clearing the jump and sound flags.
 */
using UnityEngine;

public class CrabResetter : AbstractResetter {

	CrabController crab;

	// Use this for initialization
	void Awake () {
		base.Awake ();
		crab = GetComponent<CrabController>();
	}
	
	public override void Restart()
	{
		base.Restart ();

		crab = GetComponent<CrabController>();
		if(crab.anim != null) {
			crab.anim.Stop ();
			crab.anim["CrabFidgeting"].speed = 0.0f;
			crab.anim["CrabFidgeting"].time = 0.0f;
			// Sample applies the rewound frame at once, even though the clip is stopped.
			crab.anim.Sample();
			crab.animTimer = 0.0f;
			crab.Restart();
		}
		crab.hasJumped = false;
		crab.hasPlayedSound = false;
	}
}
