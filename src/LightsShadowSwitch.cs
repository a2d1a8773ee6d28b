/*
 * Turns off shadows on this object's Light when the graphics setting is 1.
 */
using UnityEngine;

public class LightsShadowSwitch : MonoBehaviour
{
    

    private void Awake()
    {


        if (GameSettings.Graphics == 1)
        {
            gameObject.GetComponent<Light>().shadows = LightShadows.None;
        }
    }
}
