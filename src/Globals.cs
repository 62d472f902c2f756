/*
 * Static race and menu state read across scenes; pausing sets the flag and stops scaled time by
 * setting Time.timeScale to 0.
 */
using UnityEngine;

public static class Globals
{
    public static int numberOfLaps = 3;
    public static bool raceIsOn;
    public static int lastFinished;
    /// <summary>
    /// 0-based; PlayerPrefs "max" holds the highest unlocked level.
    /// </summary>
    public static int level;
    public static bool introCameraView;
    public static bool loadingFrontScreen;
    public static bool musicEnabled = true;
    public static bool paused;

    public static void playerFinishedRace()
    {
        raceIsOn = false;
    }

    public static void pause()
    {
        paused = true;
        Time.timeScale = 0f;
    }

    /// <summary>
    /// With false, the flag clears but timeScale stays as it was, which is 0 after pause.
    /// </summary>
    public static void unpause(bool resetTimeScale)
    {
        paused = false;
        if (resetTimeScale)
        {
            Time.timeScale = 1f;
        }
    }
}
