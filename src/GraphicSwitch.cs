/*
 * Deactivates this whole GameObject at Awake when the graphics setting is 1.
 */
using UnityEngine;

public class GraphicSwitch : MonoBehaviour
{
    private void Awake()
    {

    
        if(GameSettings.Graphics == 1)
        {
            gameObject.SetActive(false);
        }
    }

}
