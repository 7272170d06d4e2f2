/*
 * Adds a seagull step to the base reset: Restart clears the SeagullController's barrel-roll timer
 * and its water and sound flags, then re-enables the box collider.
 */
using UnityEngine;

public class SeagullResetter : AbstractResetter
{
    SeagullController seagull;

    // Use this for initialization
    void Awake()
    {
        base.Awake();
        seagull = GetComponent<SeagullController>();
    }

    override public void Restart()
    {
        base.Restart();
        seagull.barrelRollTimer = 0;
        seagull.hitWater = false;
        seagull.playedSound = false;
        transform.GetComponent<BoxCollider>().enabled = true;
    }
}
