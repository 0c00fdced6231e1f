/// <summary>
/// Seventeen localization library names covering walls, rooms, resources, terrain, map types, NPC
/// traits, UI and loot.
/// </summary>
public enum LocalizationLibraryName
{
    Walls,
    Floors,
    RoomsCategory,
    Rooms,
    ResourceTypes,
    Resources,
    Structures,
    Crops,
    Trees,
    TerrainType,
    UI,
    MapTypeName,
    NPCProfessionName,
    NPCPersonalityType,
    NPCSocialType,
    NPCGender,
    Loot
}
