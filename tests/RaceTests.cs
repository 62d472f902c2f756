/*
 * Tests that drive a race frame by frame through the Example helper and check laps, positions,
 * results, the saved "max" unlock, elimination, camera views, pause, respawn, music and the menu
 * buttons. Races starts a race at level 0 with given racer speeds, after a test has set
 * Globals.numberOfLaps or PlayerPrefs. The tests share static state (Globals, PlayerPrefs,
 * Time.timeScale), so parallel runs are disabled for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Races
{
    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static Vector3 Camera() => Find<CameraFollowAlt>().transform.position;

    /// <summary>
    /// Passes when the two points are less than 0.001 apart, so a camera offset such as (0, 3, -8)
    /// is matched within that distance.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f);

    /// <summary>
    /// Sets the speeds and level 0 before loading Level0, runs one frame, then starts the race on
    /// the scene's InGameManager and returns that manager.
    /// </summary>
    public static InGameManager Start(params float[] speeds)
    {
        Example.Speeds = speeds;
        Globals.level = 0;
        Example.Load("Level0");
        Example.Run(1);
        Find<InGameManager>().StartRace();
        return Find<InGameManager>();
    }

    /// <summary>
    /// Sends Console output to a StringWriter while act runs, then puts the old writer back and
    /// returns what was written.
    /// </summary>
    public static string Log(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        act();
        Console.SetOut(console);
        return log.ToString();
    }
}

public class RaceTests
{
    [Fact]
    public void RaceCountsLapsTimesAndPlacesToTheWin()
    {
        Globals.numberOfLaps = 3;
        PlayerPrefs.SetInt("max", 0);
        Races.Start(12f, 10f, 9f);
        Assert.Equal("InGame", Example.ActiveScreens());
        PlayerData player = Example.Racers[0];
        bool? won = null;
        player.FinishedRace += result => won = result;
        List<float> laps = new();
        int frames = 0;
        // lapTime is read in the loop's increment, so at the check below it still holds the time
        // from before the frame that changed the lap.
        for (float destination = 0f, lapTime = 0f; Globals.raceIsOn; frames++, lapTime = player.lapTime)
        {
            int lap = player.lap;
            Example.Run(1);
            Assert.True(player.destination >= destination);
            destination = player.destination;
            // A racer's place is 1 plus the number of racers further along, e.g. destinations 5, 7
            // and 3 give places 2, 1 and 3.
            Assert.Equal(Example.Racers.Select(racer => 1 + Example.Racers.Count(other => other.destination > racer.destination)),
                Races.Find<RaceData>().positions);
            if (player.lap != lap && !player.playerFinished)
            {
                Assert.Equal("Waypoint1", player.CurrentWaypoint.name);
                // Crossing from lap 0 is the start and adds no lap time, so bestLap stays -1 until
                // a full lap is done.
                laps.AddRange(lap > 0 ? new[] { lapTime } : new float[0]);
                Assert.Equal(lap > 0 ? laps.Min() : -1f, player.bestLap, 4);
            }
        }

        // The frame of the finish ends the race before its time is counted.
        Assert.Equal((frames - 1) * Example.FrameTime, player.raceTime, 2);
        Assert.True(won);
        Assert.Equal("RaceWon", Example.ActiveScreens());
        Assert.Equal(1, PlayerPrefs.GetInt("max"));
        // In the default view the camera sits 3 units above and 8 behind the player, in the
        // player's local space.
        Races.Near(new Vector3(0f, 3f, -8f), player.transform.InverseTransformPoint(Races.Camera()));
    }

    /// <summary>
    /// Speed 9 finishes behind 11 and 10 and loses, leaving max at 0. Speed 12 wins, but a stored
    /// max of 2 stays 2, whereas a win from 0 raises it to 1.
    /// </summary>
    [Theory]
    [InlineData(9f, 0, "RaceLost", 0)]
    [InlineData(12f, 2, "RaceWon", 2)]
    public void LossOrOlderLevelUnlocksNothing(float playerSpeed, int max, string result, int maxAfter)
    {
        Globals.numberOfLaps = 1;
        PlayerPrefs.SetInt("max", max);
        Races.Start(playerSpeed, 11f, 10f);
        Example.Run(2000);
        Assert.Equal(result, Example.ActiveScreens());
        Assert.Equal(maxAfter, PlayerPrefs.GetInt("max"));
    }

    [Fact]
    public void EliminationRaceSwitchesOffThePlayerInLastPlace()
    {
        Globals.numberOfLaps = 3;
        Races.Start(8f, 12f, 10f);
        // Elimination is switched on only after the race has started, through the private field.
        Example.Set(Races.Find<RaceData>(), "_eliminationRace", true);
        // Every racer stays active until one reaches lap 2. One frame later the slowest racer, the
        // player at speed 8, is switched off.
        while (Example.Racers.Max(racer => racer.lap) < 2)
        {
            Assert.True(Example.Racers.All(racer => racer.gameObject.activeSelf));
            Example.Run(1);
        }
        Example.Run(1);
        Assert.Equal(new[] { false, true, true }, Example.Racers.Select(racer => racer.gameObject.activeSelf));
        Assert.Equal("RaceLost", Example.ActiveScreens());
    }

    [Fact]
    public void ControlsSwitchViewPauseRespawnAndMusic()
    {
        Example.Load("Menu");
        Example.Run(1);
        Globals.musicEnabled = true;
        InGameManager manager = Races.Start(12f, 10f, 9f);
        Example.Run(30);
        Transform player = Example.Racers[0].transform;
        // The first switch moves the camera to (0, 1, 0.5) in the player's space, and the second
        // returns it to the chase offset.
        manager.SwitchCameraView();
        Example.Run(1);
        Races.Near(new Vector3(0f, 1f, 0.5f), player.InverseTransformPoint(Races.Camera()));
        manager.SwitchCameraView();
        Example.Run(1);
        Races.Near(new Vector3(0f, 3f, -8f), player.InverseTransformPoint(Races.Camera()));

        manager.TogglePause();
        Example.Run(1);
        Assert.Equal(0f, Time.timeScale);
        manager.TogglePause();
        Example.Run(1);
        Assert.Equal(1f, Time.timeScale);

        // Respawn puts the player on the last waypoint passed, facing the current one, so that
        // waypoint lies straight ahead on the local z axis.
        Transform lastPassed = Example.Racers[0].getPrevWP();
        manager.Respawn();
        Example.Run(1);
        Races.Near(lastPassed.position, player.position);
        Vector3 ahead = player.InverseTransformPoint(Example.Racers[0].CurrentWaypoint.position);
        Races.Near(new Vector3(0f, 0f, ahead.magnitude), ahead);

        AudioSource song = GameObject.Find("Song(Clone)").audio;
        manager.ToggleMusic();
        // ToggleMusic sets the song's volume to 0 or 0.5 and updates the text label to match.
        Assert.Equal((0f, "Music: off"), (song.volume, Races.Find<Text>().text));
        manager.ToggleMusic();
        Assert.Equal((0.5f, "Music: on"), (song.volume, Races.Find<Text>().text));
    }

    [Fact]
    public void ButtonsRestartGoOnAndLeaveAfterAnInterstitial()
    {
        Example.Load("Menu");
        Races.Start(12f, 10f, 9f);
        // RestartRace shows the Ready screen with the camera at (0, 100, 0) on the 5-waypoint
        // track. NextTrack loads a 6-waypoint track. Both log "Interstitial() Fired".
        Assert.Contains("Interstitial() Fired", Races.Log(Races.Find<InGameManager>().RestartRace));
        Example.Run(1);
        Assert.Equal("Ready", Example.ActiveScreens());
        Races.Near(new Vector3(0f, 100f, 0f), Races.Camera());
        Assert.Equal(5, Races.Find<RaceData>().waypoints.Length);
        Assert.Contains("Interstitial() Fired", Races.Log(Races.Find<InGameManager>().NextTrack));
        Assert.Equal(6, Races.Find<RaceData>().waypoints.Length);

        // The game is paused before MainMenu, and returning to the Start screen sets timeScale
        // back to 1.
        Races.Find<InGameManager>().TogglePause();
        Example.Run(1);
        Races.Find<InGameManager>().MainMenu();
        Example.Run(1);
        Assert.Equal("Start", Example.ActiveScreens());
        Assert.Equal(1f, Time.timeScale);
    }
}
