/*
 * Applies the saved sound volume once on Awake and restarts playback each time the object is
 * enabled.
 */
using UnityEngine;

public class SoundVolumeChanger : MonoBehaviour {

    AudioSource audioS;

    void Awake()
    {
        audioS = gameObject.GetComponent<AudioSource>();
        audioS.volume = GameSettings.Sound;
    }
    void OnEnable()
    {
        audioS.Play();
    }
}
