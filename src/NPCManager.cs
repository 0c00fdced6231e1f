using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that owns the NPCs and their families. It builds the NPC factory from the NPC, speech
/// bubble and progress bar prefabs, spawns the starting families once the world is generated, and
/// holds the path finder, the profession factory and the speech bubble icons.
/// </summary>
public class NPCManager : MonoBehaviour
{
    public static NPCManager instance = null;

    public GameObject NPCPrefab;
    public GameObject speechBubblePrefab;
    public GameObject progressBarPrefab;

    public Dictionary<int, NPC> NPCDatabase;
    public Dictionary<int, NPCFamily> NPCFamilyDatabase;
    public Transform NPCtransform;
    public PathFinderFast pathFinderScript;

    private NPCFactory npcFactory;
    private NPCProfessionFactory professionFactory;
    private Dictionary<SpeechBubbleIconName, Sprite> speechBubbleIcons;

    /// <summary>
    /// Starting lineages have two generations: a living founder with partner and children, which
    /// NPCFactory groups into a single family.
    /// </summary>
    private const int STARTING_LINEAGE_GENERATIONS = 2;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        NPCDatabase = new Dictionary<int, NPC>();
        NPCFamilyDatabase = new Dictionary<int, NPCFamily>();
        pathFinderScript = new PathFinderFast();
        professionFactory = new NPCProfessionFactory();
        LoadSpeechBubbleIcons();

        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(instance);
    }

    void Start()
    {
        NPCtransform = new GameObject("NPCs").transform;
        npcFactory = new NPCFactory(NPCPrefab, speechBubblePrefab, progressBarPrefab);

        StartCoroutine(SpawnStartingFamilies());
    }

    /// <summary>
    /// WorldManager fills mapData and generates the terrain in one Start, so once mapData exists
    /// the world is complete. The starting families are made then, with GameConfig.numberOfFamilies
    /// lineages, and every living member is put on a free walkable cell.
    /// </summary>
    private IEnumerator SpawnStartingFamilies()
    {
        while (WorldManager.instance.mapData == null)
            yield return null;

        List<NPCLineage> lineages = new List<NPCLineage>();
        for (int i = 0; i < GameManager.instance.config.numberOfFamilies; i++)
        {
            lineages.Add(npcFactory.GenerateNewLineage(STARTING_LINEAGE_GENERATIONS, NPCSocialType.Peasant));
        }

        foreach (NPCLineage lineage in lineages)
        {
            foreach (NPC npc in lineage.GetAliveMembers())
            {
                npc.Spawn(GetRandomSpawnCell());
            }
        }
    }

    /// <summary>
    /// A random cell inside the map border that is walkable (friction above 0) and holds no NPC.
    /// </summary>
    private Vector3Int GetRandomSpawnCell()
    {
        while (true)
        {
            Vector3Int cell = new Vector3Int(Random.Range(1, WorldManager.instance.columns - 1), Random.Range(1, WorldManager.instance.rows - 1), 0);
            if (WorldManager.instance.mapData[cell.x, cell.y].friction > 0 && !IsNPCAtPos(cell))
                return cell;
        }
    }

    /// <summary>
    /// Family ids come from the factory's counter, so they stay unique across lineages.
    /// </summary>
    public int GetNewNPCFamilyID()
    {
        int id = npcFactory.NPCfamilyIdCounter;
        npcFactory.NPCfamilyIdCounter++;
        return id;
    }

    public NPCProfession CreateNPCProfession(NPCProfessionName name, int lvl)
    {
        return professionFactory.CreateNPCProfession(name, lvl);
    }

    public Sprite GetSpeechBubbleIcon(SpeechBubbleIconName name)
    {
        return speechBubbleIcons[name];
    }

    /// <summary>
    /// True when a living NPC stands on pos. Builders use it to keep cells with an NPC free.
    /// </summary>
    public bool IsNPCAtPos(Vector3Int pos)
    {
        foreach (NPC npc in NPCDatabase.Values)
        {
            if (npc.alive && npc.currentPositionInGrid == pos)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Speech bubble icons live with the other icons and carry the "IS_" prefix, e.g.
    /// SpeechBubbleIconName.Sleeping needs a sprite named IS_Sleeping under
    /// Resources/Sprites/UI/Icons. A missing sprite is logged and left out.
    /// </summary>
    private void LoadSpeechBubbleIcons()
    {
        speechBubbleIcons = new Dictionary<SpeechBubbleIconName, Sprite>();
        Sprite[] icons = Resources.LoadAll<Sprite>("Sprites/UI/Icons");

        foreach (SpeechBubbleIconName iconName in System.Enum.GetValues(typeof(SpeechBubbleIconName)))
        {
            string fileName = "IS_" + iconName.ToString();
            Sprite icon = null;
            foreach (Sprite sprite in icons)
            {
                if (sprite.name == fileName)
                {
                    icon = sprite;
                    break;
                }
            }

            if (icon == null)
                Debug.LogError("Sprite for speech bubble icon " + fileName + " is missing");
            else
                speechBubbleIcons.Add(iconName, icon);
        }
    }
}
