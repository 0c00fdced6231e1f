/// <summary>
/// Eight NPC perk names, Criminal through Singer, in declaration order.
/// </summary>
public enum NPCPerkName
{
    Criminal,
    Evil,
    Alcoholic,
    Cursed,
    Funny,
    Salesman,
    Political,
    Singer
}
