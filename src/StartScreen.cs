/// <summary>
/// Handed to MenuManager as its start screen; adds nothing to BaseScreen.
/// </summary>
public class StartScreen : BaseScreen
{
}
