/*
 * Static wrapper over PlayerPrefs for settings and progress counters; every property reads with a
 * default and writes straight through. Setting Music, Sound or Language raises the matching static
 * event. SelectedBall and SelectedLevel return 0 while the player has no stars. Language falls
 * back to the system language when a translation exists for it, otherwise to English. These three
 * properties need GameController.gameController to be set.
 */
using System.Text;
using UnityEngine;

public class GameSettings
{
    /// <summary>
    /// Defaults to 0. Components in this code treat 1 as the low setting that disables animations,
    /// shadows, water scrolling and some objects.
    /// </summary>
    public static int Graphics
    {
        get
        {
            return PlayerPrefs.GetInt("Graphics", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Graphics", value);
           
        }
    }

    public static int Control
    {
        get
        {
            return PlayerPrefs.GetInt("Control", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Control", value);

        }
    }

    public static float Music
    {
        get
        {
            return PlayerPrefs.GetFloat("Music", 0.5f);
        }
        set
        {
            PlayerPrefs.SetFloat("Music", value);
            // The null check avoids invoking an event that has no subscribers; handlers read the
            // new value back from the property.
            if(onMusicChanged != null)
            {
                onMusicChanged();
            }
        }
    }

    public static float Sound
    {
        get
        {
            return PlayerPrefs.GetFloat("Sound", 0.5f);
        }
        set
        {
            PlayerPrefs.SetFloat("Sound", value);
            if (onSoundChanged != null)
            {
                onSoundChanged();
            }
        }
    }

    /// <summary>
    /// Defaults to 3 when unset; the cameras multiply the player's position by this value to get
    /// their follow point.
    /// </summary>
    public static float SliderValue
    {
        get
        {
            return PlayerPrefs.GetFloat("Slider", 3f);
        }
        set
        {
            PlayerPrefs.SetFloat("Slider", value);

        }
    }
    public static int Rated
    {
        get
        {
            return PlayerPrefs.GetInt("Rated", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Rated", value);

        }
    }

    public static int NumberOfStarts
    {
        get
        {
            return PlayerPrefs.GetInt("Starts", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Starts", value);

        }
    }

    /// <summary>
    /// Defaults to 10 when no value is stored.
    /// </summary>
    public static int StartsToAsk
    {
        get
        {
            return PlayerPrefs.GetInt("StartsToAsk", 10);
        }
        set
        {
            PlayerPrefs.SetInt("StartsToAsk", value);

        }
    }

    public static int SelectedBall
    {
        get
        {
            // With zero stars the stored choice is ignored and index 0 is returned.
            if(GameController.gameController.NumberOfStars <= 0)
            {
                return 0;
            }
            return PlayerPrefs.GetInt("Ball", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Ball", value);
        }
    }

    public static int SelectedLevel
    {
        get
        {
            if (GameController.gameController.NumberOfStars <= 0)
            {
                return 0;
            }
            return PlayerPrefs.GetInt("Level", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Level", value);
        }
    }

    public static string Language
    {
        get
        {
            // Runs only when no language has been stored. The system language name, for example
            // German, is saved if GameController has a Languages entry with that exact key.
            if(!PlayerPrefs.HasKey("Language")){
                if(Application.systemLanguage != SystemLanguage.Unknown)
                {
                    if (GameController.gameController.Languages.ContainsKey(Application.systemLanguage.ToString()))
                    {
                        PlayerPrefs.SetString("Language", Application.systemLanguage.ToString());
                        return PlayerPrefs.GetString("Language", "English");
                    }
                }

            }
            // Returns the stored language, or English when nothing was stored and the system
            // language had no match.
            return PlayerPrefs.GetString("Language", "English");
        }

        set
        {
            PlayerPrefs.SetString("Language", value);
            if (onLanguageChanged != null)
            {
                onLanguageChanged();
            }
        }
    }

    #region Actions

    /// <summary>
    /// All three events take no parameters; subscribers read the current value from the property.
    /// </summary>
    public delegate void OnSoundChangedDelegate();
    public static event OnSoundChangedDelegate onSoundChanged;

    public delegate void OnMusicChangedDelegate();
    public static event OnMusicChangedDelegate onMusicChanged;

    public delegate void OnLanguageChangedDelegate();
    public static event OnLanguageChangedDelegate onLanguageChanged;
    #endregion
}
