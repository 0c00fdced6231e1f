/// <summary>
/// Five NPC social types; Peasant is zero and therefore the default.
/// </summary>
public enum NPCSocialType
{
    Peasant,
    Noble,
    Soldier,
    Clergy,
    Adventurer
}
