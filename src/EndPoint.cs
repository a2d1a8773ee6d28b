/*
 * When the Player enters this trigger, calls AtFinish on the assigned LevelController. It then
 * points the player's Gravity at this object and sets drag to 20, so the ball comes to rest here.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour
{
    public LevelController lc;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            lc.AtFinish();
            other.GetComponent<Gravity>().attractedTo = gameObject.transform;
            other.GetComponent<Gravity>().mainAttracton = gameObject.transform;
            other.GetComponent<Rigidbody>().drag = 20f;
            other.GetComponent<Rigidbody>().angularDrag = 20f;

        }
    }

}
