/// <summary>
/// Handed to InGameManager as its won-race screen; adds nothing to BaseScreen.
/// </summary>
public class RaceWonScreen : BaseScreen
{
}
