/*
 * Keeps the ocean surface near the player by shifting it in 20-unit z steps, and fades the surface
 * colour's alpha with the player's height above the water.
 */
using UnityEngine;

public class OceanSurfaceController : MonoBehaviour {

    public Transform player;
    Transform surface;

    Material material;

    // Use this for initialization
    void Start() {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        surface = transform.GetChild(0);
        material = surface.gameObject.GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update() {
        if (player.position.z < transform.position.z - 20) {
            transform.position += new Vector3(0, 0, -20);
        }
        if (player.position.z > transform.position.z) {
            transform.position += new Vector3(0, 0, 20f);
        }
        
        // Alpha is half the player's height above the surface, clamped to 0.1 through 0.5; e.g.
        // 0.6 units above gives 0.3, which is stored as byte 76.
        float valueAlphaWater = Mathf.Max(Mathf.Min((player.position.y - transform.position.y) / 2f, .5f), .1f);

        Color32 color = surface.GetComponent<Renderer>().material.GetColor("_Color");
        color.a = (byte) (valueAlphaWater* 255f);
        surface.GetComponent<Renderer>().material.SetColor("_Color", color);
    }
}
