/*
 * Starts a menu scene. It clears pause, shows the first assigned screen among start, vehicle
 * select and level select, and keeps a single music object alive across scene loads.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
    [SerializeField]
    private StartScreen _startScreen;
    [SerializeField]
    private VehicleSelectScreen _vehicleSelectScreen;
    [SerializeField]
    private LevelSelectScreen _levelSelectScreen;
    [SerializeField]
    private LoadingScreen _loadingScreen;
    [SerializeField]
    private GameObject _songPrefab;

    private GameObject _songInstance;

    private void Start()
    {
        Globals.unpause(true);
        Globals.loadingFrontScreen = false;

        if (_startScreen != null)
        {
            _startScreen.Show();
        }
        else if (_vehicleSelectScreen != null)
        {
            _vehicleSelectScreen.Show();
        }
        else if (_levelSelectScreen != null)
        {
            _levelSelectScreen.Show();
        }

        if (_songPrefab != null)
        {
            // A clone left from an earlier menu visit is reused, so returning to the menu does not
            // start a second copy. DontDestroyOnLoad keeps the clone alive through scene changes.
            _songInstance = GameObject.Find("Song(Clone)") ?? Instantiate(_songPrefab) as GameObject;
            DontDestroyOnLoad(_songInstance);
        }
    }

    public void ShowLoadingScreen()
    {
        if (_loadingScreen != null)
        {
            _loadingScreen.Show();
        }
    }
}
