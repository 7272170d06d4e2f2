/*
 * Keeps a fixed pool of water particles and reuses them. When enabled, Start spawns totalParticles
 * copies of the prefab around this object, at heights between 0.1 and the sea surface and stepped
 * in z. During play, Update moves the next particle in turn to a random spot 10 units back in z,
 * every 0.1 s.
 */
using UnityEngine;

public class WaterParticleCreator : MonoBehaviour {

    float createTimer;
    float waterHeight;

    public Transform particlePrefab;

    Transform[] particlePool;

    GameController gameController;

    public float minX;
    public float minY;

    int currentParticle;
    public int totalParticles;

    public bool isEnabled;


    // Use this for initialization
    void Start () {

        // When disabled, nothing is created and Update does nothing.
        if (isEnabled) {

            currentParticle=0;

            particlePool=new Transform[totalParticles];
            // The first particle is reused after one second of play.
            createTimer=1;

            GameObject seaSurface=GameObject.FindGameObjectWithTag("SeaSurface");

            if(seaSurface!=null) {
                waterHeight=seaSurface.transform.position.y;
            }

            // The GameController must sit on this same object, since Update reads it whenever the
            // pool is enabled.
            gameController=GetComponent<GameController>();
            for(int i=0; i<totalParticles; i++) {
                // Subtracting transform.position.y cancels the added position, so each particle
                // lands at world y 0.1..waterHeight. Z runs from +10 down by 0.5 per particle, so
                // particle 4 sits at +8. The int overload of Random.Range gives whole x offsets
                // from -5 to 4.
                particlePool[i]=Instantiate(particlePrefab, transform.position + new Vector3(Random.Range(-5, 5), Random.Range(0.1f, waterHeight)-transform.position.y, 10 - i * 0.5f), new Quaternion());
                particlePool[i].localScale= Random.Range(0.75f, 2) * new Vector3(1,1,1)*0.1f;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isEnabled && gameController.gameStarted && !gameController.gameOver) {
            createTimer-=Time.deltaTime;
            if(createTimer <=0) {
                // Same whole-number x range as at spawn; z is placed 10 units below this object's
                // z.
                particlePool[currentParticle].transform.position=new Vector3(Random.Range(-5, 5)+transform.position.x, Random.Range(0.1f, waterHeight), -10+transform.position.z);
                currentParticle++;
                // Wraps around, so the oldest particle is always the next one moved.
                if(currentParticle>=particlePool.Length) {
                    currentParticle=0;
                }
                createTimer=0.1f;
            }
        }
	}
}
