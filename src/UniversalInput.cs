/// <summary>
/// Requests from the race buttons; the player's MCar reads and clears them each frame.
/// </summary>
public static class UniversalInput
{
    public static bool PauseKey;
    public static bool ResetKey;
}
