/// <summary>
/// Six NPC stat names, from Hunger to Social, in declaration order.
/// </summary>
public enum NPCStatName
{
    Hunger,
    Energy,
    Comfort,
    Environment,
    Luck,
    Social
}
