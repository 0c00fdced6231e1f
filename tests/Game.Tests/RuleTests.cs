/*
 * Checks five low-level rules, each in its own test against fresh objects. PriorityQueue pops
 * goals by highest priority but pops IComparer elements by lowest F. The blob-mask table and
 * CropTile pick sprites from neighbours, and LocalizationLibrary fills its tables from section
 * headers. The EventManager only delivers to listeners that are registered for that event. Four of
 * the tests set up shared scene objects first: Engine.Reset, an EventManager object, or a started
 * game through Play.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

/// <summary>The rules the jobs rest on: queue order, neighbour masks, the language file, the event bus.</summary>
public class RuleTests
{
    /// <summary>
    /// A goal with a fixed priority and no NPC. Its CalculatePriority ignores isCurrent, so the
    /// queue's order depends only on the value passed in.
    /// </summary>
    private class Goal : NPCGoal
    {
        public Goal(int p) : base((NPC)null) { priority = p; }
        public override int CalculatePriority(bool isCurrent) { return priority; }
        public override void BeginExecution() { }
        public override void EndExecution() { }
    }

    /// <summary>Compares as the planner's nodes do: through IComparer on the element, lowest F first.</summary>
    private class Node : IComparer<Node>
    {
        public int F;
        /// <summary>
        /// Ascending F: the element that compares lowest is the one the queue returns first.
        /// </summary>
        public int Compare(Node a, Node b) { return a.F.CompareTo(b.F); }
    }

    [Fact]
    public void GoalQueuePopsHighestPriorityFirstAndNodeQueueLowestF()
    {
        // The goals are pushed in mixed order. The indexer at 0 peeks at the top without removing
        // it, so after all five pushes it already shows 9.
        PriorityQueue<NPCGoal> goals = new PriorityQueue<NPCGoal>();
        foreach (int p in new[] { 3, 9, 1, 7, 5 })
            goals.Push(new Goal(p));
        Assert.Equal(9, goals[0].priority);
        List<int> order = new List<int>();
        while (goals.Count > 0)
            order.Add(goals.Pop().priority);
        Assert.Equal(new[] { 9, 7, 5, 3, 1 }, order);

        PriorityQueue<Node> nodes = new PriorityQueue<Node>();
        foreach (int f in new[] { 4, 2, 8, 6 })
            nodes.Push(new Node { F = f });
        // Popping 2 moves the next lowest, 4, to the top. This shows the queue reorders after a
        // pop and not only after a push.
        Assert.Equal(2, nodes.Pop().F);
        Assert.Equal(4, nodes[0].F);
        nodes.Clear();
        Assert.Equal(0, nodes.Count);
    }

    [Fact]
    public void BlobMaskIgnoresCornersWithoutBothSidesAndCropTilesJoinTheirNeighbours()
    {
        // An empty mask maps to key 0 and the full mask, 255, maps to 46. The crop sprite names
        // below are built from these keys.
        Assert.Equal(0, Dictionaries.ComplexTileMaskKey[0]);
        Assert.Equal(46, Dictionaries.ComplexTileMaskKey[255]);
        // Up and left only; the top-left corner counts, the bottom-right one cannot.
        int upLeft = 1 | 4;
        // Adding 128 to up and left leaves the key unchanged, while adding 16 changes it. So, as
        // the comment above says, 16 is the corner bit between those two sides and 128 is the
        // opposite corner.
        Assert.Equal(Dictionaries.ComplexTileMaskKey[upLeft], Dictionaries.ComplexTileMaskKey[upLeft | 128]);
        Assert.NotEqual(Dictionaries.ComplexTileMaskKey[upLeft], Dictionaries.ComplexTileMaskKey[upLeft | 16]);

        // Clears the scene state before new GameObjects and tiles are created, so the tilemap
        // starts empty.
        Engine.Reset();
        Tilemap map = new GameObject("Crops").AddComponent<Tilemap>();
        CropTile wheat = ScriptableObject.CreateInstance<CropTile>();
        wheat.sprites = new Sprite[52];
        for (int i = 0; i < wheat.sprites.Length; i++)
            wheat.sprites[i] = new Sprite { name = "crop_" + i };
        map.SetTile(new Vector3Int(5, 5, 0), wheat);
        // A crop with no neighbours maps to mask 0, which is key 0, so it shows sprite crop_0.
        Assert.Equal("crop_0", map.GetSprite(new Vector3Int(5, 5, 0)).name);
        // A neighbour on the right refreshes both tiles: left has "right" (bit 3), right has "left" (bit 2).
        map.SetTile(new Vector3Int(6, 5, 0), wheat);
        Assert.Equal("crop_" + Dictionaries.ComplexTileMaskKey[8], map.GetSprite(new Vector3Int(5, 5, 0)).name);
        Assert.Equal("crop_" + Dictionaries.ComplexTileMaskKey[4], map.GetSprite(new Vector3Int(6, 5, 0)).name);
        // Removing the neighbour refreshes the remaining tile back to key 0.
        map.SetTile(new Vector3Int(6, 5, 0), null);
        Assert.Equal("crop_0", map.GetSprite(new Vector3Int(5, 5, 0)).name);
    }

    [Fact]
    public void LanguageTextFillsTablesByNameAndRejectsUnknownKeys()
    {
        LocalizationLibrary library = new LocalizationLibrary();
        // The text covers a comment line, spaces around '=', a blank line, a \r\n ending, and keys
        // that come before any section. Lines before any section land in the UI table, just like
        // the [UI] section does.
        library.LoadLanguageData("# comment\nRequiresLabel = Requires:\n\n[Resources]\nWood=Wood logs\r\n[UI]\nYesLabel=Yes\n");
        Assert.Equal("Requires:", library.UILocalizationData["RequiresLabel"]);
        Assert.Equal("Yes", library.UILocalizationData["YesLabel"]);
        Assert.Equal("Wood logs", library.resourcesLocalizationData[ResourceName.Wood]);
        // Under [Resources] each key is parsed as a ResourceName, so a name that is not in the
        // enum makes the load throw.
        Assert.ThrowsAny<Exception>(() => new LocalizationLibrary().LoadLanguageData("[Resources]\nNoSuchResource=x"));
    }

    [Fact]
    public void EventBusCallsListenersUntilTheyStop()
    {
        Engine.Reset();
        new GameObject("Event Manager").AddComponent<EventManager>();
        int calls = 0;
        UnityEngine.Events.UnityAction listener = () => calls++;
        // Triggering before anyone listens reaches nobody. A trigger for a different event does
        // not reach the listener either, and neither does a trigger after StopListening, so only
        // the call at 95 counts.
        EventManager.TriggerEvent(EventName.CursorPositionChanged);
        EventManager.StartListening(EventName.CursorPositionChanged, listener);
        EventManager.TriggerEvent(EventName.CursorPositionChanged);
        EventManager.TriggerEvent(EventName.LanguageChanged);
        EventManager.StopListening(EventName.CursorPositionChanged, listener);
        EventManager.TriggerEvent(EventName.CursorPositionChanged);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void PathGoesAroundAWallIsHandedOutOnceAndNoneEndsInIt()
    {
        Play play = new Play();
        Vector3Int at = Play.FreeLand(5, 5);
        // Opens the build menu, picks Wooden Wall and drags a four-cell column at x + 2, from at.y
        // to at.y + 3. This puts a wall between the start and the target.
        play.Run("click BuildMenuToggle", "frames 2", "click Wooden Wall", "frames 2", Play.Pointer(at.x + 2, at.y), "frames 2",
            "button 0 down", "frames 2", Play.Pointer(at.x + 2, at.y + 3), "frames 2", "button 0 up", "frames 2");
        Vector3Int from = at + new Vector3Int(0, 1, 0), to = at + new Vector3Int(4, 1, 0);
        PathFinderFast finder = NPCManager.instance.pathFinderScript;

        // No search has been started yet, so no path is stored for this pair.
        Assert.Null(finder.TryToGetPath(from, to));
        // FindPath is a coroutine, so it needs frames to run before its result can be read.
        NPCManager.instance.StartCoroutine(finder.FindPath(from, to));
        play.Run("frames 10");
        List<PathFinderFast.PathFinderNode> path = finder.TryToGetPath(from, to);

        Assert.Equal(to, path.Last().location);
        Vector3Int previous = from;
        foreach (PathFinderFast.PathFinderNode node in path)
        {
            // Every step lies on walkable ground, and each step moves at most one cell on each
            // axis, so diagonal steps are allowed.
            Assert.True(WorldManager.instance.mapData[node.location.x, node.location.y].friction > 0);
            Assert.True(Mathf.Abs(node.location.x - previous.x) <= 1 && Mathf.Abs(node.location.y - previous.y) <= 1);
            previous = node.location;
        }
        // The path has to round the wall at one of its ends: just above it at at.y + 4 or just
        // below it at at.y - 1.
        Assert.Contains(path, n => n.location.x == at.x + 2 && (n.location.y == at.y + 4 || n.location.y == at.y - 1));
        // The finished path is handed out once. A second read for the same pair finds nothing.
        Assert.Null(finder.TryToGetPath(from, to));

        // A wall cell cannot be reached: no path is kept.
        Vector3Int wall = at + new Vector3Int(2, 1, 0);
        NPCManager.instance.StartCoroutine(finder.FindPath(from, wall));
        play.Run("frames 10");
        Assert.Null(finder.TryToGetPath(from, wall));
    }
}
