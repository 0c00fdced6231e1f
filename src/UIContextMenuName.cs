/// <summary>
/// A single context menu name, Zone, which is also the default.
/// </summary>
public enum UIContextMenuName
{
    Zone
}
