/*
 * Disables this object's Animation component at Awake when GameSettings.Graphics equals 1.
 */
using UnityEngine;

public class AnimationSwitch : MonoBehaviour
{
    Animation anim;
    private void Awake()
    {
        anim = gameObject.GetComponent<Animation>();
        if (GameSettings.Graphics == 1)
        {
            anim.enabled = false;
        }
    }
}
