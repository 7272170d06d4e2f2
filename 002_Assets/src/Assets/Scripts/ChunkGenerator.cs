/*
 * Builds an endless level along negative z. Chunk 0 sits at the origin and the start chunk at z
 * -40. Whenever the player comes within 35 units of the last chunk's z, another chunk is placed 40
 * units beyond it. The next chunk either cycles through the prefab list or is a random pick that
 * differs from the previous one.
 */
using UnityEngine;

public class ChunkGenerator : MonoBehaviour {

    public Transform[] ChunkPrefab;

    Transform Player;
    Transform LastChunk;

    int nextChunk = 3;
    int chunk;

    public int startChunk;
    public bool generateRandomely;

    void Start() {
        Random.InitState(System.DateTime.Now.Millisecond);
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        Instantiate(ChunkPrefab[0], new Vector3(0, 0, 0), Quaternion.identity);

        nextChunk = startChunk;
        // An out-of-range startChunk falls back to index 0.
        if (nextChunk > ChunkPrefab.Length - 1) {
            nextChunk = 0;
        }
        LastChunk = Instantiate(ChunkPrefab[nextChunk], new Vector3(0, 0, -40), Quaternion.identity);

        Debug.Log("Instantiate chunk " + nextChunk);
    }

    void Update() {
        // The player moves toward negative z, so this fires once they pass 35 units short of the
        // last chunk's origin; e.g. a last chunk at -40 triggers when the player's z drops below
        // -5.
        if (Player.position.z < LastChunk.position.z + 35) {
            if (generateRandomely) {
                nextChunk = chunk;
                // Re-rolls until the pick differs from the previous one; with a single prefab the
                // loop is skipped and that chunk repeats. Rounding gives the first and last index
                // half the chance of the others.
                while (nextChunk == chunk && ChunkPrefab.Length > 1) {
                    nextChunk = (int) Mathf.Round(Random.value * (ChunkPrefab.Length - 1));
                }
                chunk = nextChunk;
            }
            else {

                nextChunk++;
                
                if (nextChunk > ChunkPrefab.Length - 1) {
                    nextChunk = 0;
                }
                
            }
            LastChunk = Instantiate(ChunkPrefab[nextChunk], LastChunk.position + new Vector3(0, 0, -40), Quaternion.identity);
            Debug.Log("Instantiate chunk " + nextChunk);

        }
    }
}
