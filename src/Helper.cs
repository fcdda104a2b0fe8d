using UnityEngine;

public static class Helper
{

    /// <summary>
    /// Formats as m:ss.ff. Example: 125.5 gives "2:05.50".
    /// </summary>
    public static string SecondsToTime(float seconds)
    {
        int i_seconds = (int)seconds % 60;
        int minutes = (int)seconds / 60;
        float f_seconds = seconds - (int)seconds;

        return string.Format("{0:0}:{1:00}{2:.00}", minutes, i_seconds, f_seconds);
    }
}
