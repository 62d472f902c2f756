/// <summary>
/// Handed to MenuManager as a screen; adds nothing to BaseScreen's show and hide.
/// </summary>
public class LevelSelectScreen : BaseScreen
{
}
