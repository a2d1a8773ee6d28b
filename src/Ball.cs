using UnityEngine;

/// <summary>
/// The player's ball. It is pushed along the camera's right and up axes: by the joystick when
/// joysticOn, else by the device tilt less the tilt taken at the last calibration. While blocked
/// it takes no input. CameraFTwo reads inCenter.
/// </summary>
public class Ball : MonoBehaviour
{
    public float speed = 10f;
    public bool joysticOn, blocked, inCenter;
    Rigidbody rb;
    Vector3 restTilt;

    void Awake()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }

    public void CalibrateAccelerometer()
    {
        restTilt = Input.acceleration;
    }

    void FixedUpdate()
    {
        if (blocked)
            return;
        Vector2 steer = joysticOn ? Joystic.jPos : (Vector2)(Input.acceleration - restTilt);
        Transform cam = Camera.main.transform;
        rb.AddForce((cam.right * steer.x + cam.up * steer.y) * speed, ForceMode.Force);
    }
}
