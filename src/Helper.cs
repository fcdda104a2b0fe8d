/*
 * Formats seconds as minutes, two-digit seconds and hundredths; for example 75.5 gives "1:15.50".
 */
using UnityEngine;

public static class Helper
{

    public static string SecondsToTime(float seconds)
    {
        // Rounded to hundredths first, so 59.996 rolls over to "1:00.00".
        seconds = Mathf.Round(seconds * 100) / 100;
        int i_seconds = (int)seconds % 60;
        int minutes = (int)seconds / 60;
        float f_seconds = seconds - (int)seconds;

        return string.Format("{0:0}:{1:00}{2:.00}", minutes, i_seconds, f_seconds);
    }
}
