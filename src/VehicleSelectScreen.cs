/// <summary>
/// Handed to MenuManager as a menu screen; adds nothing to BaseScreen.
/// </summary>
public class VehicleSelectScreen : BaseScreen
{
}
