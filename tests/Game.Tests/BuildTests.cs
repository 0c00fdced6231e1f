using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4 to 7: the build menu places structures, walls and floors; right drag removes them.</summary>
public class BuildTests
{
    private static int Stock(ResourceName name)
    {
        return EconomyManager.instance.playerInventory.GetResourceContent()[name].amount;
    }

    [Fact]
    public void StructurePlacedRotatedAndPaidRefusedOnTakenCellAndMapEdge()
    {
        Play play = new Play();
        Vector3Int at = Play.FreeLand(3, 3);
        int planks = Stock(ResourceName.WoodPlank);
        play.Run("click BuildMenuToggle", "frames 2", "click Bed", "frames 2", "key R", "frames 2", "key R up", "frames 2");
        play.Run(Play.ClickAt(at.x, at.y));

        Structure bed = WorldManager.instance.mapData[at.x, at.y].structureScript;
        Assert.NotNull(bed);
        Assert.Equal(StructureName.Bed, bed.structureAsset.structureName);
        Assert.Equal(90, bed.rotation);
        // Rotated, the two-cell bed takes the cell beside the pivot.
        Assert.Same(bed, WorldManager.instance.mapData[at.x + 1, at.y].structureScript);
        Assert.Equal(planks - 5, Stock(ResourceName.WoodPlank));
        Assert.Contains("Bed", play.Run("look"));

        play.Run("click Chest", "frames 2");
        play.Run(Play.ClickAt(at.x + 1, at.y));
        play.Run(Play.ClickAt(0, 32));
        Assert.Same(bed, WorldManager.instance.mapData[at.x + 1, at.y].structureScript);
        Assert.Null(WorldManager.instance.mapData[0, 32].structureScript);
        Assert.Equal(planks - 5, Stock(ResourceName.WoodPlank));

        // A right click on either cell removes the whole bed and frees both cells.
        play.Run(Play.ClickAt(at.x + 1, at.y, 1));
        play.Run("frames 1");
        // Destroyed at the end of the frame: gone for the game's own null checks.
        Assert.True(WorldManager.instance.mapData[at.x, at.y].structureScript == null);
        Assert.True(WorldManager.instance.mapData[at.x + 1, at.y].structureScript == null);
        Assert.True(WorldManager.instance.mapData[at.x, at.y].friction > 0);
        Assert.DoesNotContain("sprite Structure", play.Run("look"));

        // A bed whose second cell lies past the top edge of the map is refused.
        play.Run("click Bed", "frames 2", "axis Vertical 1", "frames 30", "axis Vertical 0", "frames 2");
        play.Run(Play.ClickAt(at.x, 63));
        Assert.Null(WorldManager.instance.mapData[at.x, 63].structureScript);
        Assert.Equal(planks - 5, Stock(ResourceName.WoodPlank));
        Assert.DoesNotContain("Exception:", play.Output);
    }

    /// <summary>
    /// Starts games until one has a cell on screen that passes the test (the world is random), with
    /// the game's own speed setting at 0, so the NPCs stand still.
    /// </summary>
    private static Play GameWith(string map, System.Func<int, int, bool> test, out Vector3Int cell)
    {
        for (int i = 0; i < 20; i++)
        {
            Play play = new Play(map);
            GameManager.instance.gameSpeedMultiplier = 0;
            play.Run("frames 2");
            for (int y = 20; y < 44; y++)
                for (int x = 8; x < 56; x++)
                    if (test(x, y))
                    {
                        cell = new Vector3Int(x, y, 0);
                        return play;
                    }
        }
        throw new System.InvalidOperationException("no such cell");
    }

    private static bool Water(int x, int y)
    {
        return WorldManager.instance.mapData[x, y].terrainType == TerrainTypeName.Water;
    }

    [Fact]
    public void FishingSpotGoesBesideStraightWaterAndNoCellOfAStructureGoesOnAnNPC()
    {
        // A shore cell with water beside it in a straight line and none on its diagonals.
        Play play = GameWith("Swamp", (x, y) => !Water(x, y) && WorldManager.instance.mapData[x, y].friction > 0
            && (Water(x + 1, y) || Water(x - 1, y) || Water(x, y + 1) || Water(x, y - 1))
            && !Water(x + 1, y + 1) && !Water(x - 1, y - 1) && !Water(x + 1, y - 1) && !Water(x - 1, y + 1)
            && !NPCManager.instance.IsNPCAtPos(new Vector3Int(x, y, 0)), out Vector3Int shore);
        play.Run("click BuildMenuToggle", "frames 2", "click Fishing Spot", "frames 2");
        play.Run(Play.ClickAt(shore.x, shore.y));
        Assert.NotNull(WorldManager.instance.mapData[shore.x, shore.y].structureScript);

        // A bed turned to lie along the row, its second cell on an NPC.
        NPC npc = NPCManager.instance.NPCDatabase.Values.First(n =>
        {
            Vector3Int p = n.currentPositionInGrid - new Vector3Int(1, 0, 0);
            return n.alive && p.x > 4 && p.x < 58 && p.y > 18 && p.y < 46 && !Water(p.x, p.y) && WorldManager.instance.mapData[p.x, p.y].friction > 0
                && WorldManager.instance.mapData[p.x, p.y].structureScript == null && !BuildManager.instance.wallsTilemap.HasTile(p) && !NPCManager.instance.IsNPCAtPos(p);
        });
        Vector3Int at = npc.currentPositionInGrid - new Vector3Int(1, 0, 0);
        play.Run("click Bed", "frames 2", "key R", "frames 2", "key R up", "frames 2");
        play.Run(Play.ClickAt(at.x, at.y));
        Assert.True(WorldManager.instance.mapData[at.x, at.y].structureScript == null);
    }

    [Fact]
    public void WallLineJoinsNeighboursAndRightDragRemovesIt()
    {
        Play play = new Play();
        Vector3Int at = Play.FreeLand(4, 1);
        int planks = Stock(ResourceName.WoodPlank);
        play.Run("click BuildMenuToggle", "frames 2", "click Wooden Wall", "frames 2",
            Play.Pointer(at.x, at.y), "frames 2", "button 0 down", "frames 2", Play.Pointer(at.x + 3, at.y), "frames 2", "button 0 up", "frames 2");

        for (int i = 0; i < 4; i++)
            Assert.True(BuildManager.instance.wallsTilemap.HasTile(at + new Vector3Int(i, 0, 0)));
        Assert.Equal(planks - 4, Stock(ResourceName.WoodPlank));
        // The ends and the middle of a line take different sprites.
        string left = play.Run("look " + at.x + " " + at.y), middle = play.Run("look " + (at.x + 1) + " " + at.y);
        Assert.Contains("tile Walls Tilemap: WoodenWall", middle);
        Assert.NotEqual(left, middle);
        Assert.Equal(0, WorldManager.instance.mapData[at.x + 1, at.y].friction);
        int support = WorldManager.instance.mapData[at.x, at.y + 2].wallSupportIndex;

        play.Run(Play.Pointer(at.x, at.y), "frames 2", "button 1 down", "frames 2", Play.Pointer(at.x + 3, at.y), "frames 2", "button 1 up", "frames 2");
        for (int i = 0; i < 4; i++)
            Assert.False(BuildManager.instance.wallsTilemap.HasTile(at + new Vector3Int(i, 0, 0)));
        // The support the four walls gave the cells around them goes with them.
        Assert.Equal(support - 4, WorldManager.instance.mapData[at.x, at.y + 2].wallSupportIndex);
    }

    [Fact]
    public void FloorsLaidOnDraggedCellsAndRemoved()
    {
        Play play = new Play();
        Vector3Int at = Play.FreeLand(2, 2);
        int planks = Stock(ResourceName.WoodPlank);
        play.Run("click BuildMenuToggle", "frames 2", "click Dark Wood Floor", "frames 2",
            Play.Pointer(at.x, at.y), "frames 2", "button 0 down", "frames 2", Play.Pointer(at.x + 1, at.y + 1), "frames 2", "button 0 up", "frames 2");

        Assert.Contains("tile Floors Tilemap: DarkWoodFloor", play.Run("look " + (at.x + 1) + " " + (at.y + 1)));
        Assert.Equal(planks - 4, Stock(ResourceName.WoodPlank));
        // A bridge goes only on water.
        play.Run("click Bridge", "frames 2");
        play.Run(Play.ClickAt(at.x - 1, at.y));
        Assert.False(BuildManager.instance.floorsTilemap.HasTile(new Vector3Int(at.x - 1, at.y, 0)));

        play.Run(Play.ClickAt(at.x, at.y, 1));
        Assert.False(BuildManager.instance.floorsTilemap.HasTile(at));
        Assert.True(BuildManager.instance.floorsTilemap.HasTile(at + new Vector3Int(1, 1, 0)));
    }
}
