using UnityEngine;

public class LoadingScreen : BaseScreen
{
    /// <summary>
    /// Loads the menu when loadingFrontScreen is set, else the race of Globals.level; leaving the
    /// scene ends its race.
    /// </summary>
    public override void Show()
    {
        base.Show();
        Globals.raceIsOn = false;
        Application.LoadLevel(Globals.loadingFrontScreen ? "Menu" : "Level" + Globals.level);
    }
}
