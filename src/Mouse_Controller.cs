using UnityEngine;

public class Mouse_Controller : MonoBehaviour
{
    public float mouseSensitivity = 100f;

    public Transform playerBody;

    float xRotation = 0f;

    // Start is called before the first frame update
    void Start()
    {
        // A locked cursor stays centred and hidden while the mouse steers the view.
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

        xRotation -= mouseY;
        // Pitch stays between straight up and straight down, so the view cannot flip over.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        // Pitch goes on the camera and yaw on the body, so movement follows only horizontal look.
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        playerBody.Rotate(Vector3.up * mouseX);
    }
}
