/*
 * Runs the example's scenes to check which menu screen opens when earlier ones are unset, that one
 * song object lasts through a race and back, which vehicles the car shows for a saved choice, and
 * that ad events reach a single kept listener.
 */
using System;
using System.Linq;
using AdmobAdLib;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The fields are cleared after Load has woken the objects but before the first frame, so Awake
    /// sees them set, while Start and later code see null.
    /// </summary>
    private static string OpenMenu(params string[] missingScreens)
    {
        Example.Load("Menu");
        missingScreens.ToList().ForEach(screen => Example.Set(Races.Find<MenuManager>(), screen, null));
        Example.Run(1);
        return Example.ActiveScreens();
    }

    [Fact]
    public void MenuShowsItsFirstScreenAndKeepsOneSongThroughARace()
    {
        // Paused and flagged first, so the assertion below shows that opening the menu undoes
        // both.
        Globals.pause();
        Globals.loadingFrontScreen = true;
        Assert.Equal("Start", OpenMenu());
        Assert.Equal((false, 1f, false), (Globals.paused, Time.timeScale, Globals.loadingFrontScreen));
        GameObject song = GameObject.Find("Song(Clone)");
        Assert.Equal("VehicleSelect", OpenMenu("_startScreen"));
        Assert.Equal("LevelSelect", OpenMenu("_startScreen", "_vehicleSelectScreen"));

        Globals.level = 1;
        Races.Find<MenuManager>().ShowLoadingScreen();
        Assert.Equal(6, Races.Find<RaceData>().waypoints.Length);
        // Finding the same object after a scene change means it was kept, since LoadLevel drops
        // every other root object.
        Assert.Same(song, GameObject.Find("Song(Clone)"));
        Races.Find<InGameManager>().MainMenu();
        Example.Run(1);
        Assert.Same(song, GameObject.Find("Song(Clone)"));
    }

    private static string ShownVehicles(int choice, bool withAsset = true)
    {
        PlayerPrefs.SetInt("vehicle-index", choice);
        Example.Load("Level0");
        if (!withAsset)
        {
            // Removed after Load but before the first frame, so only Start and later code find no
            // asset.
            Host.Assets.Remove("Vehicles");
        }
        Example.Run(1);
        return string.Join(", ", GameObject.Find("Visuals").transform.Cast<Transform>().Where(child => child.gameObject.activeSelf).Select(child => child.name));
    }

    [Fact]
    public void CarShowsOnlyTheSavedVehicle()
    {
        Assert.Equal("Buggy", ShownVehicles(0));
        Assert.Equal("Truck", ShownVehicles(1));
        Assert.Equal("Van", ShownVehicles(2));
        Assert.Equal("Buggy, Truck", ShownVehicles(1, false));
    }

    [Fact]
    public void OneAdListenerLogsAdEventsAndReloadsInterstitials()
    {
        Example.Load("Menu");
        AdmobAdListener listener = Races.Find<AdmobAdListener>();
        Example.Load("Menu");
        Assert.Same(listener, Races.Find<AdmobAdListener>());

        listener.gameObject.SetActive(false);
        AdmobAd.Instance().ShowInterstitialAd();
        listener.gameObject.SetActive(true);
        // show + show calls it twice; the third space-separated word of each logged line names the
        // handler, and SkipLast drops the piece after the final newline.
        Action show = Singleton<AdvertManager>.Instance.ShowAdmobInterstitial;
        // Each heard once: the second listener was destroyed.
        Assert.Equal(new[] { "OnFailedToReceiveAdInterstitial()", "OnReceiveAdInterstitial()", "OnPresentScreenInterstitial()",
            "OnDismissScreenInterstitial()", "OnReceiveAdInterstitial()" }, Races.Log(show + show).Split('\n').SkipLast(1).Select(line => line.Split(' ')[2]));
        listener.debug = false;
        Assert.Equal("", Races.Log(show));
        // Restored because the listener is kept across scene loads, so the flag would carry into
        // other tests.
        listener.debug = true;
    }
}
