/// <summary>
/// Thirty-six NPC professions in alphabetical order, Alchemy as zero through Writing as
/// thirty-five; inserting a name mid-list shifts every later integer value.
/// </summary>
public enum NPCProfessionName
{
    Alchemy,
    AnimalHusbandry,
    Art,
    Beekeeping,
    Blacksmithing,
    Bowmaking,
    Brewing,
    Building,
    Butchering,
    Carpenting,
    Cooking,
    Farming,
    Fighting,
    Financing,
    Fishing,
    Foraging,
    Gardening,
    Glassmaking,
    HorseTraining,
    Jewelcrafting,
    Law,
    Leatherworking,
    Magic,
    Masoning,
    Milling,
    Mining,
    Nursing,
    Papermaking,
    Politics,
    Reading,
    Ropemaking,
    Smelting,
    Tailoring,
    Tanning,
    Teology,
    Writing
}
