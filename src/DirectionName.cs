/// <summary>
/// Eight directions: the four straight ones first, then the four diagonals.
/// </summary>
public enum DirectionName
{
    Up,
    Down,
    Left,
    Right,
    Topleft,
    Topright,
    Bottomleft,
    Bottomright
}
