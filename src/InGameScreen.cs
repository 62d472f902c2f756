/*
 * The race screen: showing it starts the race and listens for the player's finish, and it raises
 * RaceWon or RaceLost when the player finishes or its car is switched off mid-race.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameScreen : BaseScreen
{
    [SerializeField]
    private PlayerData _player;
    [SerializeField]
    private Text _musicText;

    public event Action RaceWon;
    public event Action RaceLost;

    /// <summary>
    /// Starts the race, once per race scene.
    /// </summary>
    public override void Show()
    {
        Globals.raceIsOn = true;
        Globals.lastFinished = 0;
        _player.FinishedRace += OnFinishedRace;
        UpdateMusicText();
        base.Show();
    }

    /// <summary>
    /// RaceData switches off the car of an eliminated racer.
    /// </summary>
    private void Update()
    {
        if (Globals.raceIsOn && !_player.gameObject.activeSelf)
        {
            // Clearing raceIsOn first keeps this branch from firing again on the next frame.
            Globals.playerFinishedRace();
            OnFinishedRace(false);
        }
    }

    private void OnFinishedRace(bool won)
    {
        // Only handlers on the matching event hear the result; with none, nothing happens.
        Action result = won ? RaceWon : RaceLost;
        if (result != null)
        {
            result();
        }
    }

    public void UpdateMusicText()
    {
        _musicText.text = Globals.musicEnabled ? "Music: on" : "Music: off";
    }
}
