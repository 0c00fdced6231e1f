/// <summary>
/// NPC list transition: none, opening from closed, or closing from open.
/// </summary>
public enum NPCListAnimation
{
    None,
    ClosedToOpen,
    OpenToClosed
}
