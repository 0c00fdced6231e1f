/// <summary>
/// Dropdown transition: none, opening from closed, or closing from open.
/// </summary>
public enum DropdownAnimation
{
    None,
    ClosedToOpen,
    OpenToClosed
}
