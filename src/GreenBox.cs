/*
 * Each call to ChangeToGreenBox switches the first camera in Camera.allCameras between a solid
 * green background and the skybox.
 */
using UnityEngine;

public class GreenBox : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
   public void ChangeToGreenBox()
    {
        if (Camera.allCameras[0].clearFlags != CameraClearFlags.SolidColor)
        {
            Camera.allCameras[0].clearFlags = CameraClearFlags.SolidColor;
            Camera.allCameras[0].backgroundColor = Color.green;

        }
        else
        {
            // The background is reset to black, which the skybox clear does not show.
            Camera.allCameras[0].clearFlags = CameraClearFlags.Skybox;
            Camera.allCameras[0].backgroundColor = Color.black;
        }
    }
}
