/// <summary>
/// Three NPC age groups, ordered from Kid through Young to Old.
/// </summary>
public enum NPCAgeGroup
{
    Kid,
    Young,
    Old
}
