/// <summary>
/// Scroll transitions between adjacent hidden, closed and open states, or None.
/// </summary>
public enum UIScrollAnimation
{
    None,
    HiddenToClosed,
    ClosedToOpen,
    OpenToClosed,
    ClosedToHidden
}
