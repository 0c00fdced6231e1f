/// <summary>
/// Development switch. While DEBUG_ON is set the player starts with extra metal stock and every NPC
/// learns the working professions at level 5, which the work activities require.
/// </summary>
public static class DebugConfig
{
    public const bool DEBUG_ON = true;
}
