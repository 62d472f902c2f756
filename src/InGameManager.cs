/*
 * Drives the race scene's screen flow. The ready screen shows first, and StartRace swaps it for
 * the in-game screen. The in-game screen's won or lost events then replace it with the matching
 * result screen. The remaining public methods forward camera, pause and respawn requests, or set
 * Globals flags and then show the loading screen.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour
{
    [SerializeField]
    private ReadyScreen _readyScreen;
    [SerializeField]
    private InGameScreen _inGameScreen;
    [SerializeField]
    private RaceWonScreen _raceWonScreen;
    [SerializeField]
    private RaceLostScreen _raceLostScreen;
    [SerializeField]
    private LoadingScreen _loadingScreen;

    private CameraFollowAlt _cameraFollowAlt;

    private void Start()
    {
        Globals.introCameraView = true;
        _readyScreen.Show();

        _cameraFollowAlt = FindObjectOfType<CameraFollowAlt>();

        // The camera script is handed the scene camera only after the in-game screen finishes its
        // transition in.
        _inGameScreen.OnFinishTransitionIn.AddListener(_cameraFollowAlt.SetSceneCamera);
        _inGameScreen.RaceWon += () =>
        {
            _inGameScreen.Hide();
            _raceWonScreen.Show();
        };
        _inGameScreen.RaceLost += () =>
        {
            _inGameScreen.Hide();
            _raceLostScreen.Show();
        };
    }

    public void StartRace()
    {
        Globals.introCameraView = false;
        _readyScreen.Hide();
        _inGameScreen.Show();
    }

    public void SwitchCameraView()
    {
        _cameraFollowAlt.SwitchViews();
    }

    public void TogglePause()
    {
        // Pause and respawn are not carried out here; these methods only set flags on
        // UniversalInput.
        UniversalInput.PauseKey = true;
    }

    public void Respawn()
    {
        UniversalInput.ResetKey = true;
    }

    public void RestartRace()
    {
        Singleton<AdvertManager>.Instance.ShowAdmobInterstitial();
        Globals.loadingFrontScreen = false;
        _loadingScreen.Show();
    }

    public void MainMenu()
    {
        Globals.loadingFrontScreen = true;
        _loadingScreen.Show();

        Globals.unpause( true );
    }

    public void NextTrack()
    {        
        Singleton<AdvertManager>.Instance.ShowAdmobInterstitial();
        Globals.loadingFrontScreen = false;
        // The level number advances before the loading screen appears. RestartRace differs from
        // this method only in leaving the level unchanged.
        Globals.level += 1;
        _loadingScreen.Show();
    }

    public void ToggleMusic()
    {
        Globals.musicEnabled = !Globals.musicEnabled;

        GameObject go = GameObject.Find("Song(Clone)");
        if(go != null)
        {
            // The music object is found by the name Unity gives an instance of the Song prefab. It
            // is muted by setting its volume to 0 rather than stopping it.
            go.audio.volume = Globals.musicEnabled ? 0.5f : 0f;
        }

        if (_inGameScreen.IsActive)
        {
            _inGameScreen.UpdateMusicText();
        }
    }
}
