/// <summary>
/// Two skin colors; Black is zero and therefore the default.
/// </summary>
public enum NPCSkinColor
{
    Black, White
}
