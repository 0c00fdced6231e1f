/// <summary>
/// Two NPC list states; closed is zero and therefore the default.
/// </summary>
public enum NPCListState
{
    closed,
    open
}
