using UnityEngine;

public class StringConverter : MonoBehaviour
{

    public static string TimeToMinutesAndSeconds(float time)
    {
        // For example, 125.7 gives 2 minutes and 5 seconds, shown as "2m 5s". Fractions are
        // truncated.
        float second = time / 60;
        float decimals = (time / 60 - (int)second) * 60;
        string builder = string.Format("{0}m {1}s",(int)second, (int)decimals);

        return builder;
    }
}
