/*
 * Formats seconds as whole minutes and seconds, dropping fractions. For example, 125.7 becomes 2m
 * 5s.
 */
using UnityEngine;

public class StringConverter : MonoBehaviour
{

    public static string TimeToMinutesAndSeconds(float time)
    {
        float minutes = time / 60;
        float seconds = (time / 60 - (int)minutes) * 60;
        return string.Format("{0}m {1}s",(int)minutes, (int)seconds);
    }
}
