/// <summary>
/// Handed to InGameManager as its lost-race screen; adds nothing to BaseScreen.
/// </summary>
public class RaceLostScreen : BaseScreen
{
}
