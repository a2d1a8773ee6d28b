using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts a randomly chosen clip at half the music setting; fadeOut lowers it toward a fifth of
/// that setting.
/// </summary>
public class MusicVolumeChanger : MonoBehaviour {

    AudioSource audioS;

    public AudioClip[] musics;

    public bool fadeOut;

    void Awake()
    { 
        audioS = gameObject.GetComponent<AudioSource>();
        // Random.Range with ints excludes the upper bound, so any clip index can be chosen; musics
        // must not be empty.
        audioS.clip = musics[Random.Range(0,musics.Length)];
        audioS.volume = GameSettings.Music * .5f;
        audioS.Play();
    }

    private void Update()
    {
        if (fadeOut)
        {
            audioS.volume = Mathf.Lerp(audioS.volume, GameSettings.Music *  .2f, Time.deltaTime);
        }
    }

}
