/*
 * On start and on each restart, switches all children on or off together, based on one random roll
 * that grows with the time played.
 */
using UnityEngine;

public class SpawnZoneResetter : AbstractResetter
{

    // Use this for initialization
    void Start()
    {
        Restart();
    }
    override public void Restart()
    {
        base.Restart();
        GameController gmScript = GameObject.FindGameObjectWithTag("Player").GetComponent<GameController>();
        float gameTime = gmScript.timePlayed;

        // The sum must exceed 0.5. At time 0 about 4 in 9 rolls pass; from 60 s on nearly every
        // roll passes.
        float spawnPercentage = gameTime / 120.0f + Random.Range(0.0f, 0.9f);

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (spawnPercentage > 0.5f)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
