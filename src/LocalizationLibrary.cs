/*
 * Fills one dictionary per LocalizationLibraryName from a single language text. LoadLanguageData
 * walks the text line by line and keeps the current table in a local that each header replaces. It
 * hands every key=value pair to AddEntry, which converts the key to that table's enum through
 * ParseKey and stores the value. Only the UI table keeps string keys, so a misspelled key in any
 * other table throws during loading. The tables are public and never cleared, so a second load
 * overwrites shared keys and keeps the rest.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Display strings of one language, one table per LocalizationLibraryName. The language text is
/// plain: a line "[Name]" opens the table of that LocalizationLibraryName member, each following
/// "key=value" line adds an entry (enum keys by member name, UI keys as written), and empty lines
/// and lines starting with '#' are skipped.
/// </summary>
public class LocalizationLibrary
{
    /// <summary>
    /// Keyed by the text exactly as written; the default comparer makes 'Title' and 'title' two
    /// different keys.
    /// </summary>
    public Dictionary<string, string> UILocalizationData = new Dictionary<string, string>();
    public Dictionary<WallName, string> wallsLocalizationData = new Dictionary<WallName, string>();
    public Dictionary<FloorName, string> floorsLocalizationData = new Dictionary<FloorName, string>();
    /// <summary>
    /// The table names differ from the field names: the Rooms table fills this ZoneName dictionary,
    /// and RoomsCategory fills roomCategoryLocalizationData.
    /// </summary>
    public Dictionary<ZoneName, string> roomsLocalizationData = new Dictionary<ZoneName, string>();
    public Dictionary<StructureName, string> structuresLocalizationData = new Dictionary<StructureName, string>();
    public Dictionary<ResourceName, string> resourcesLocalizationData = new Dictionary<ResourceName, string>();
    public Dictionary<ZoneCategory, string> roomCategoryLocalizationData = new Dictionary<ZoneCategory, string>();
    public Dictionary<ResourceType, string> resourceTypeLocalizationData = new Dictionary<ResourceType, string>();
    public Dictionary<CropName, string> cropNameLocalizationData = new Dictionary<CropName, string>();
    public Dictionary<TreeName, string> treeNameLocalizationData = new Dictionary<TreeName, string>();
    public Dictionary<TerrainTypeName, string> terrainTypeNameLocalizationData = new Dictionary<TerrainTypeName, string>();
    public Dictionary<MapTypeName, string> mapTypeLocalizationData = new Dictionary<MapTypeName, string>();
    public Dictionary<NPCProfessionName, string> NPCProfessionNameLocalizationData = new Dictionary<NPCProfessionName, string>();
    public Dictionary<NPCPersonalityType, string> NPCPersonalityTypeLocalizationData = new Dictionary<NPCPersonalityType, string>();
    public Dictionary<NPCSocialType, string> NPCSocialTypeLocalizationData = new Dictionary<NPCSocialType, string>();
    public Dictionary<NPCGender, string> NPCGenderLocalizationData = new Dictionary<NPCGender, string>();
    public Dictionary<LootName, string> lootNameLocalizationData = new Dictionary<LootName, string>();

    /// <summary>
    /// Reads the whole language text into the tables; a later line with the same key overwrites
    /// the earlier one; lines before the first "[Name]" go to the UI table. An unknown table name
    /// or enum key, or a line without '=', throws, as the file is then wrong.
    /// </summary>
    public void LoadLanguageData(string languageData)
    {
        // Lines before the first header land in the UI table.
        LocalizationLibraryName library = LocalizationLibraryName.UI;

        // Splitting on '\n' alone leaves a trailing '\r' from Windows line ends; the Trim below
        // removes it, so both line endings load the same.
        foreach (string rawLine in languageData.Split('\n'))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;

            // A header needs both brackets after trimming, and the name inside is trimmed too, so
            // '[ Walls ]' works. Enum.Parse is case-sensitive here, so '[walls]' throws. '[Walls'
            // without ']' falls through and is read as an entry.
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                library = ParseKey<LocalizationLibraryName>(line.Substring(1, line.Length - 2).Trim());
                continue;
            }

            // Only the first '=' splits, so a value may hold more of them.
            int separator = line.IndexOf('=');
            // With no '=' the index is -1 and Substring(0, -1) throws ArgumentOutOfRangeException.
            // An empty key, as in '=x', is stored in the UI table but throws in any enum table.
            string key = line.Substring(0, separator).Trim();
            string value = line.Substring(separator + 1).Trim();
            AddEntry(library, key, value);
        }
    }

    private void AddEntry(LocalizationLibraryName library, string key, string value)
    {
        // A table name that parses but has no case here drops its entries without any error, so
        // each new LocalizationLibraryName member needs its own case.
        switch (library)
        {
            case LocalizationLibraryName.Walls:
                // Indexer assignment, not Add, is what lets a later duplicate key overwrite the
                // earlier value instead of throwing.
                wallsLocalizationData[ParseKey<WallName>(key)] = value;
                break;
            case LocalizationLibraryName.Floors:
                floorsLocalizationData[ParseKey<FloorName>(key)] = value;
                break;
            case LocalizationLibraryName.RoomsCategory:
                roomCategoryLocalizationData[ParseKey<ZoneCategory>(key)] = value;
                break;
            case LocalizationLibraryName.Rooms:
                roomsLocalizationData[ParseKey<ZoneName>(key)] = value;
                break;
            case LocalizationLibraryName.ResourceTypes:
                resourceTypeLocalizationData[ParseKey<ResourceType>(key)] = value;
                break;
            case LocalizationLibraryName.Resources:
                resourcesLocalizationData[ParseKey<ResourceName>(key)] = value;
                break;
            case LocalizationLibraryName.Structures:
                structuresLocalizationData[ParseKey<StructureName>(key)] = value;
                break;
            case LocalizationLibraryName.Crops:
                cropNameLocalizationData[ParseKey<CropName>(key)] = value;
                break;
            case LocalizationLibraryName.Trees:
                treeNameLocalizationData[ParseKey<TreeName>(key)] = value;
                break;
            case LocalizationLibraryName.TerrainType:
                terrainTypeNameLocalizationData[ParseKey<TerrainTypeName>(key)] = value;
                break;
            case LocalizationLibraryName.UI:
                UILocalizationData[key] = value;
                break;
            case LocalizationLibraryName.MapTypeName:
                mapTypeLocalizationData[ParseKey<MapTypeName>(key)] = value;
                break;
            case LocalizationLibraryName.NPCProfessionName:
                NPCProfessionNameLocalizationData[ParseKey<NPCProfessionName>(key)] = value;
                break;
            case LocalizationLibraryName.NPCPersonalityType:
                NPCPersonalityTypeLocalizationData[ParseKey<NPCPersonalityType>(key)] = value;
                break;
            case LocalizationLibraryName.NPCSocialType:
                NPCSocialTypeLocalizationData[ParseKey<NPCSocialType>(key)] = value;
                break;
            case LocalizationLibraryName.NPCGender:
                NPCGenderLocalizationData[ParseKey<NPCGender>(key)] = value;
                break;
            case LocalizationLibraryName.Loot:
                lootNameLocalizationData[ParseKey<LootName>(key)] = value;
                break;
        }
    }

    /// <summary>
    /// Enum.Parse also accepts numbers and comma lists, so '3' or 'A, B' parse even when they match
    /// no single member; a name that is not a member throws ArgumentException. The struct
    /// constraint does not limit T to enums, so a non-enum T fails only at run time.
    /// </summary>
    private static T ParseKey<T>(string key) where T : struct
    {
        return (T)Enum.Parse(typeof(T), key);
    }
}
