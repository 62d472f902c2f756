/// <summary>
/// Handed to InGameManager as its first race screen; BaseScreen unchanged.
/// </summary>
public class ReadyScreen : BaseScreen
{
}
