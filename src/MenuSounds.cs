/*
 * Keeps the menu's audio sources at volumes taken from GameSettings.Sound and GameSettings.Music,
 * and follows those settings through their change events. It also plays single clips on request.
 * The start flag stops the button click from sounding during the first volume setup in Start.
 * Later sound changes play the click as a preview.
 */
using UnityEngine;

public class MenuSounds : MonoBehaviour {

    public AudioSource menuSound, starColl, btnClick, menuScroll;

    bool start = true;

	// Use this for initialization
	void Start () {
        GameSettings.onSoundChanged += ChangeSoundsVolume;
        GameSettings.onMusicChanged += ChangeMusicVolume;

        ChangeMusicVolume();
        ChangeSoundsVolume();

        start = false;
	}

    public void ChangeSoundsVolume()
    {
        starColl.volume = GameSettings.Sound;
        // The button click plays at 40% of the sound setting and the menu music at 50% of the
        // music setting.
        btnClick.volume = .4f * GameSettings.Sound;
        menuScroll.volume = GameSettings.Sound;

        if (!start && !btnClick.isPlaying)
        {
            btnClick.Play();
        }
    }

    public void ChangeMusicVolume()
    {
        menuSound.volume = .5f * GameSettings.Music;
    }

    public void PlayStarColl()
    {
        starColl.Play();
    }

    public void PlaybtnClick()
    {
        btnClick.Play();
    }

    public void PlayMenuScroll()
    {
        menuScroll.Play();
    }

    private void OnDestroy()
    {
        GameSettings.onSoundChanged -= ChangeSoundsVolume;
        GameSettings.onMusicChanged -= ChangeMusicVolume;
    }

}
