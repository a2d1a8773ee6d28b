/*
 * When the Player enters this trigger, sets LevelController.isKeyCollected and plays its sound at
 * the saved Sound volume. After that, it follows the player every LateUpdate.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    LevelController lc;
    GameObject player;
    Gravity gravity;
    public float speed;
    public float adjust;

    AudioSource audioS;
    // Use this for initialization
    void Start()
    {
        lc = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        player = GameObject.FindGameObjectWithTag("Player");
        audioS = gameObject.GetComponent<AudioSource>();
        audioS.volume = GameSettings.Sound;
    }




    void LateUpdate()
    {
        if (lc.isKeyCollected)
        {
            // The target is the player's local position scaled by adjust. Because the lerp is
            // unclamped, a deltaTime × speed above 1 overshoots the target.
            transform.localPosition = Vector3.LerpUnclamped(transform.localPosition, player.transform.localPosition * adjust, Time.deltaTime * speed);
        }

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            lc.isKeyCollected = true;
            audioS.Play();

        }

    }

}
