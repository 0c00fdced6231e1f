/*
 * Persistent singleton that parses the source text into a LocalizationLibrary and returns display
 * strings, looked up either by UI key or by one of several enum types. Each getter reads its own
 * dictionary in the library; on a miss it logs an error and returns null, since TryGetValue leaves
 * a string out value at null. Reloading rebuilds the library from the same text and then raises
 * the LanguageChanged event.
 */
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance = null;
    private LocalizationLibrary library;

    /// <summary>
    /// Assigned in the Inspector; if it is null, Awake throws NullReferenceException when reading
    /// its text.
    /// </summary>
    public TextAsset sourceText;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        library = new LocalizationLibrary();

        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(instance);

        // Parsed in Awake so lookups work for other objects' Start.
        library.LoadLanguageData(sourceText.text);
    }


    public void ReloadLanguageData()
    {
        // A fresh library drops every entry from the earlier load instead of merging into it.
        library = new LocalizationLibrary();
        library.LoadLanguageData(sourceText.text);
        // Raised only after the new library is in place, so listeners that re-read their text get
        // the new strings.
        EventManager.TriggerEvent(EventName.LanguageChanged);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Returns null for a missing key after logging it, so callers must handle a null label.
    /// </summary>
    public string GetUIText(string key)
    {
        string returnValue;

        if (!library.UILocalizationData.TryGetValue(key, out returnValue))
        {
            Debug.LogError(key + " key is missing in localization library.");
        }

        return returnValue;
    }

    /// <summary>
    /// The getters below share this pattern and differ only in the dictionary they read.
    /// </summary>
    public string GetDisplayName(WallName name)
    {
        string returnValue;
        if (!library.wallsLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(FloorName name)
    {
        string returnValue;
        if (!library.floorsLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    /// <summary>
    /// ZoneName values are read from the library's rooms dictionary.
    /// </summary>
    public string GetDisplayName(ZoneName name)
    {
        string returnValue;
        if (!library.roomsLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(StructureName name)
    {
        string returnValue;
        if (!library.structuresLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(ResourceName name)
    {
        string returnValue;
        if (!library.resourcesLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    /// <summary>
    /// ZoneCategory values are read from the library's room-category dictionary.
    /// </summary>
    public string GetDisplayName(ZoneCategory name)
    {
        string returnValue;
        if (!library.roomCategoryLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(ResourceType name)
    {
        string returnValue;
        if (!library.resourceTypeLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    /// <summary>
    /// Keys match the CropName values that BuildManager uses for its crop libraries.
    /// </summary>
    public string GetDisplayName(CropName name)
    {
        string returnValue;
        if (!library.cropNameLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(TreeName name)
    {
        string returnValue;
        if (!library.treeNameLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(TerrainTypeName name)
    {
        string returnValue;
        if (!library.terrainTypeNameLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(MapTypeName name)
    {
        string returnValue;
        if (!library.mapTypeLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(NPCProfessionName name)
    {
        string returnValue;
        if (!library.NPCProfessionNameLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(NPCPersonalityType name)
    {
        string returnValue;
        if (!library.NPCPersonalityTypeLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(NPCSocialType name)
    {
        string returnValue;
        if (!library.NPCSocialTypeLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    public string GetDisplayName(NPCGender name)
    {
        string returnValue;
        if (!library.NPCGenderLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }

    /// <summary>
    /// A LootName with no entry logs an error and returns null, like every other getter here.
    /// </summary>
    public string GetDisplayName(LootName name)
    {
        string returnValue;
        if (!library.lootNameLocalizationData.TryGetValue(name, out returnValue))
        {
            Debug.LogError(name + " key is missing in localization library.");
        }

        return returnValue;
    }
}
