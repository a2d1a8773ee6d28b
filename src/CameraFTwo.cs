/*
 * Moves the camera in one of two modes, chosen every LateUpdate by the Ball's inCenter flag. While
 * the flag is set, the camera eases toward the CameraPos object at full speed. Otherwise it eases
 * toward the player's position scaled by the CameraSlider value, at 0.3 times speed. In both modes
 * it turns toward the player. A LevelController finish event drops speed to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFTwo : MonoBehaviour
{
    
    Slider CameraSlider;
    GameObject target;
    public float speed;
    public float lookAtSpeed;
    public float lastSliderValue;
    public Vector3 cameraAdjust;
    Ball ball;
    GameObject CameraPosObj;
    // Use this for initialization
    void Awake()
    {

        CameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();
        CameraPosObj = GameObject.FindGameObjectWithTag("CameraPos");
        target = GameObject.FindGameObjectWithTag("Player");
        ball = target.GetComponent<Ball>();
        // The camera starts at z -100 and eases toward its first target from there.
        transform.position = new Vector3(0, 0, -100);
        lastSliderValue = CameraSlider.maxValue;
    }
    void Start()
    {
        LevelController.onFinish += ChangeSpeed;
    }
    void LateUpdate()
    {

        if (ball.inCenter)
        {
            transform.position = Vector3.Lerp(transform.position, CameraPosObj.transform.position, speed * Time.deltaTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position, transform.up), Time.deltaTime * lookAtSpeed);
        }

        else
        {
            Vector3 targetPos = target.transform.position * CameraSlider.value;
            // Example: with speed 5 the lerp factor outside the center is 1.5 × deltaTime,
            // compared with 5 × deltaTime in the center mode.
            float calcSpeed = speed * 0.3f;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position, transform.up), Time.deltaTime * lookAtSpeed);
            transform.position = Vector3.Lerp(transform.position, targetPos, calcSpeed * Time.deltaTime);
        }


    }

    void ChangeSpeed()
    {
        speed = 1;
    }
    private void OnDisable()
    {
        LevelController.onFinish -= ChangeSpeed;
    }
}
