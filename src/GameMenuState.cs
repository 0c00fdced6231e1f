/// <summary>
/// Two game menu states; hidden is zero and therefore the default.
/// </summary>
public enum GameMenuState
{
    hidden,
    visible
}
