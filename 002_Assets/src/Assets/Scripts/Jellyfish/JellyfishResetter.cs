/*
 * Extends the shared reset so a restarted jellyfish can play its zap sound again.
 */
using UnityEngine;

public class JellyfishResetter : AbstractResetter {
	JellyfishController jellyfish;

	void Awake () {
		base.Awake();
		jellyfish = GetComponent<JellyfishController>();
	}

	public override void Restart () {
		base.Restart();
		jellyfish.playedZap = false;
	}
}
