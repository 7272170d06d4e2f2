/*
 * Keeps this shadow object at the tracked transform's position, turned once at start to the main
 * light's rotation. It shows its first child only while that position is at or below the sea
 * surface height.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    public Transform obj;

    private float waterHeight;

    // Use this for initialization
    void Start()
    {
        GameObject water = GameObject.FindGameObjectWithTag("SeaSurface");
        GameObject mainLight = GameObject.FindGameObjectWithTag("MainLight");

        transform.rotation = mainLight.transform.rotation;

        if (water != null)
        {
            // With no SeaSurface-tagged object, waterHeight stays 0.
            waterHeight = water.transform.position.y;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = obj.position;
        if (transform.position.y > waterHeight)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
