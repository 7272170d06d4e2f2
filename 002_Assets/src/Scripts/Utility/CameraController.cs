using UnityEngine;

public class CameraController : MonoBehaviour
{

    public Transform player;
    private float xoffset;
    private float yoffset;
    // Start is called before the first frame update
    void Start()
    {
        xoffset = 0f;
        // The camera follows half the player's height plus this offset. E.g. player at y = 4 and
        // camera at y = 10 give offset 6, placing the camera at 2 + 6 = 8.
        yoffset = transform.position.y - player.position.y;
        // On desktop the camera is shifted 5 units left and 5 up.
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            xoffset -= 5f;
            yoffset += 5f;
        }
        transform.position = new Vector3(transform.position.x + xoffset, player.position.y / 2 + yoffset, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, player.position.y / 2 + yoffset, transform.position.z);
    }
}
