using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A game started as a player starts it: the host loads the main menu, a map button is clicked and
/// frames run until Main_Game is up. Console output (Debug.Log and the host's look) is captured.
/// </summary>
public class Play
{
    public readonly Host host;
    private readonly StringWriter output = new StringWriter();

    public Play(string mapButton = "Lake", int seed = 1)
    {
        // Each game is a fresh run of the program: the earlier game's objects go first, then the
        // singletons it left. The seed makes the random world the same in every run.
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        Console.SetOut(output);
        foreach (Type t in typeof(GameManager).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral && !t.IsValueType)
                    f.SetValue(null, null);
        host = new Host(output);
        host.Start();
        Run("click " + mapButton, "frames 240");
    }

    /// <summary>Runs input lines and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines)
            host.Execute(line);
        return output.ToString().Substring(from);
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    /// <summary>The pointer over the middle of cell (x, y) where the camera stands (it starts centred on (32, 32)), 32 pixels a cell.</summary>
    public static string Pointer(int x, int y)
    {
        Vector3 camera = Camera.main.transform.position;
        return "mouse " + Math.Round(960 + 32 * (x + 0.5f - camera.x)) + " " + Math.Round(540 + 32 * (y + 0.5f - camera.y));
    }

    /// <summary>Input lines of a click of the mouse button over cell (x, y).</summary>
    public static string[] ClickAt(int x, int y, int button = 0)
    {
        return new[] { Pointer(x, y), "frames 2", "button " + button + " down", "frames 2", "button " + button + " up", "frames 2" };
    }

    /// <summary>
    /// The lower-left cell of a w x h block of open land on screen, with a free ring around it (the
    /// world and the families are random): walkable, no water, structure, wall or zone, and no NPC
    /// near enough to step on it.
    /// </summary>
    public static Vector3Int FreeLand(int w, int h)
    {
        for (int y = 20; y < 44 - h; y++)
            for (int x = 8; x < 56 - w; x++)
            {
                bool free = true;
                for (int i = -1; i <= w && free; i++)
                    for (int j = -1; j <= h && free; j++)
                    {
                        MapData cell = WorldManager.instance.mapData[x + i, y + j];
                        free = cell.terrainType != TerrainTypeName.Water && cell.friction > 0 && cell.structureScript == null
                            && cell.zoneScript == null && !BuildManager.instance.wallsTilemap.HasTile(new Vector3Int(x + i, y + j, 0));
                    }
                if (free && NPCManager.instance.NPCDatabase.Values.All(n => Mathf.Max(0, Mathf.Max(x - n.currentPositionInGrid.x, n.currentPositionInGrid.x - x - w + 1))
                    + Mathf.Max(0, Mathf.Max(y - n.currentPositionInGrid.y, n.currentPositionInGrid.y - y - h + 1)) > 5))
                    return new Vector3Int(x, y, 0);
            }
        throw new InvalidOperationException("no free land on screen");
    }

    /// <summary>
    /// Grants the zone to the owner's family as a player does: Escape drops the build selection,
    /// with zones shown a click on the zone opens its menu, Tenure opens the scroll, the owner's row
    /// is picked, sealed and confirmed.
    /// </summary>
    public void Grant(Zone zone, NPC owner)
    {
        for (int i = 0; i < 3 && PlayerManager.instance.buildSelection != null; i++)
            Run("key Escape", "frames 2", "key Escape up", "frames 2");
        if (!PlayerManager.instance.zoneVisibleToggle.isOn)
            Run("click ZonesToggle", "frames 2");
        Vector3Int cell = zone.roomTiles[0];
        Run(ClickAt(cell.x, cell.y));
        Run("click ZoneMenuTenure", "frames 60", "click OwnerToggle", "frames 2");
        string name = owner.firstName + " " + owner.lineage.lineageName;
        Object.FindObjectsOfType<DropdownItemNPC>().First(i => i.name == "Owner Item(Clone)" && i.nameText.text == name).itemButton.Click();
        Run("frames 2", "click SealButton", "frames 2", "click ZoneChangeYes", "frames 2", "click TenureClose", "frames 60", "click ZonesToggle", "frames 2");
    }
}
