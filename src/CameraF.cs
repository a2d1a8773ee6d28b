/*
 * Keeps a camera following the Player-tagged object and turning toward it every LateUpdate. The
 * target point is the player's world position multiplied by the CameraSlider value, so it lies on
 * the line from the world origin through the player. A LevelController finish event slows the
 * follow to speed 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraF : MonoBehaviour
{
    Slider CameraSlider;
    GameObject target;
    public float speed = 5.0f;
    public float lookAtSpeed = 6;

    private void Awake()
    {
        CameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();

        target = GameObject.FindGameObjectWithTag("Player");

        CameraSlider.value = GameSettings.SliderValue;
        // The first placement uses three times the LateUpdate distance. For example, with slider 3
        // the camera starts at 9 times the player's position and eases in to 3 times.
        transform.position = target.transform.position * CameraSlider.value *3;
        transform.LookAt(target.transform.position, transform.up);
    }
    void Start()
    {
        LevelController.onFinish += ChangeSpeed;
       

    }
    void LateUpdate()
    {
        
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position, transform.up), Time.deltaTime * lookAtSpeed);
        transform.position = Vector3.Lerp(transform.position, target.transform.position * CameraSlider.value, speed * Time.deltaTime);

    }

    void ChangeSpeed()
    {
        speed = 1;
    }
    private void OnDisable()
    {
        // Removes the static event handler, which would otherwise keep pointing at this component.
        LevelController.onFinish -= ChangeSpeed;
    }

}
