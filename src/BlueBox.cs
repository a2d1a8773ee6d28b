using UnityEngine;

public class BlueBox : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
   /// <summary>
   /// Same toggle as GreenBox but with a blue background, under the same method name.
   /// </summary>
   public void ChangeToGreenBox()
    {
        if (Camera.allCameras[0].clearFlags != CameraClearFlags.SolidColor)
        {
            Camera.allCameras[0].clearFlags = CameraClearFlags.SolidColor;
            Camera.allCameras[0].backgroundColor = Color.blue;

        }
        else
        {
            // Any solid color, including green set by GreenBox, counts as on here, so that state
            // switches back to the skybox.
            Camera.allCameras[0].clearFlags = CameraClearFlags.Skybox;
            Camera.allCameras[0].backgroundColor = Color.black;
        }
    }
}
