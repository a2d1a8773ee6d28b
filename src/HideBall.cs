/*
 * Each call to Hideball toggles the Player, Flare and Joystick objects, using references found by
 * tag in Start. Each object flips on its own, so any mismatch in their starting states persists.
 */
using UnityEngine;

public class HideBall : MonoBehaviour
{
    GameObject player;
    GameObject joy;
    GameObject flare;

    // Use this for initialization
    void Start()
    {
        // FindGameObjectWithTag finds only active objects, so all three must be active when Start
        // runs.
        player = GameObject.FindGameObjectWithTag("Player");
        flare = GameObject.FindGameObjectWithTag("Flare");
        joy = GameObject.FindGameObjectWithTag("Joystick");



    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Hideball()
    {
        if (player.activeSelf)
        {
            player.SetActive(false);
        }
        else
        {
            player.SetActive(true);
        }
        if (joy.activeSelf)
        {
            joy.SetActive(false);
        }
        else
        {
            joy.SetActive(true);
        }
        if (flare.activeSelf)
        {
            flare.SetActive(false);
        }
        else
        {
            flare.SetActive(true);
        }

    }
}
