/// <summary>
/// Five NPC personality types, listed alphabetically from Aggressive to Loving.
/// </summary>
public enum NPCPersonalityType
{
    Aggressive,
    Anxious,
    Chaotic,
    Friendly,
    Loving
}
