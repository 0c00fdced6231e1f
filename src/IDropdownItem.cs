/// <summary>
/// Contract for dropdown entries that can switch their own highlight on and off.
/// </summary>
public interface IDropdownItem
{
    void HighlightItemOn();
    void HighlightItemOff();
}
