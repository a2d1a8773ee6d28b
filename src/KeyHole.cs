/*
 * When the Player collides with this object, and the key was collected, it locks the player's
 * Gravity onto this object and calls KeyModeSuccess. Otherwise it calls KeyModeInfo on the
 * LevelController.
 */
using UnityEngine;

public class KeyHole : MonoBehaviour
{
    LevelController lc;
    Gravity gv;
    // Use this for initialization
    void Start()
    {

        // Both lookups need the Player and LevelController tagged objects to be active when Start
        // runs.
        gv = GameObject.FindGameObjectWithTag("Player").GetComponent<Gravity>();
        lc = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
    }


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
                if (lc.isKeyCollected)
                {
                    gv.attractedTo = gameObject.transform;
                    gv.mainAttracton = gameObject.transform;
                    lc.KeyModeSuccess();
                }
                else
                {
                    lc.KeyModeInfo();
                }
            

        }

    }
}
