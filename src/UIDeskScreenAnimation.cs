/// <summary>
/// Desk screen transition: none, opening from closed, or closing from open.
/// </summary>
public enum UIDeskScreenAnimation
{
    None,
    ClosedToOpen,
    OpenToClosed
}
