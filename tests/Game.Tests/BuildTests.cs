using UnityEngine;
using Xunit;

/// <summary>Jobs 4 to 7: the build menu places structures, walls and floors; right drag removes them.</summary>
public class BuildTests
{
    /// <summary>The pointer over the middle of a cell: the camera starts centred on (32, 32), 32 pixels a cell.</summary>
    public static string Pointer(int x, int y)
    {
        return "mouse " + (960 + 32 * (x - 32) + 16) + " " + (540 + 32 * (y - 32) + 16);
    }

    /// <summary>The lower-left cell of a w x h block of free land on screen, away from the NPCs.</summary>
    public static Vector3Int FreeLand(int w, int h)
    {
        for (int y = 20; y < 44 - h; y++)
            for (int x = 6; x < 58 - w; x++)
            {
                bool free = true;
                for (int i = -1; i <= w && free; i++)
                    for (int j = -1; j <= h && free; j++)
                    {
                        MapData cell = WorldManager.instance.mapData[x + i, y + j];
                        Vector3Int p = new Vector3Int(x + i, y + j, 0);
                        free = cell.terrainType != TerrainTypeName.Water && cell.friction > 0 && cell.structureScript == null
                            && !BuildManager.instance.wallsTilemap.HasTile(p) && !NPCManager.instance.IsNPCAtPos(p);
                    }
                if (free)
                    return new Vector3Int(x, y, 0);
            }
        throw new System.Exception("no free land");
    }

    private static int Stock(ResourceName name)
    {
        return EconomyManager.instance.playerInventory.GetResourceContent()[name].amount;
    }

    private static string Click(Play play, int x, int y, int button = 0)
    {
        return play.Run(Pointer(x, y), "frames 2", "button " + button + " down", "frames 2", "button " + button + " up", "frames 2");
    }

    [Fact]
    public void StructurePlacedRotatedAndPaidRefusedOnTakenCellAndMapEdge()
    {
        Play play = new Play();
        Vector3Int at = FreeLand(3, 3);
        int planks = Stock(ResourceName.WoodPlank);
        play.Run("click BuildMenuToggle", "frames 2", "click Bed", "frames 2", "key R", "frames 2", "key R up", "frames 2");
        Click(play, at.x, at.y);

        Structure bed = WorldManager.instance.mapData[at.x, at.y].structureScript;
        Assert.NotNull(bed);
        Assert.Equal(StructureName.Bed, bed.structureAsset.structureName);
        Assert.Equal(90, bed.rotation);
        // Rotated, the two-cell bed takes the cell beside the pivot.
        Assert.Same(bed, WorldManager.instance.mapData[at.x + 1, at.y].structureScript);
        Assert.Equal(planks - 5, Stock(ResourceName.WoodPlank));
        Assert.Contains("Bed", play.Run("look"));

        play.Run("click Chest", "frames 2");
        Click(play, at.x + 1, at.y);
        Click(play, 0, 32);
        Assert.Same(bed, WorldManager.instance.mapData[at.x + 1, at.y].structureScript);
        Assert.Null(WorldManager.instance.mapData[0, 32].structureScript);
        Assert.Equal(planks - 5, Stock(ResourceName.WoodPlank));

        Click(play, at.x, at.y, 1);
        play.Run("frames 1");
        // Destroyed at the end of the frame: gone for the game's own null checks.
        Assert.True(WorldManager.instance.mapData[at.x, at.y].structureScript == null);
        Assert.True(WorldManager.instance.mapData[at.x + 1, at.y].structureScript == null);
        Assert.DoesNotContain("sprite Structure", play.Run("look"));
    }

    [Fact]
    public void WallLineJoinsNeighboursAndRightDragRemovesIt()
    {
        Play play = new Play();
        Vector3Int at = FreeLand(4, 1);
        int planks = Stock(ResourceName.WoodPlank);
        play.Run("click BuildMenuToggle", "frames 2", "click Wooden Wall", "frames 2",
            Pointer(at.x, at.y), "frames 2", "button 0 down", "frames 2", Pointer(at.x + 3, at.y), "frames 2", "button 0 up", "frames 2");

        for (int i = 0; i < 4; i++)
            Assert.True(BuildManager.instance.wallsTilemap.HasTile(at + new Vector3Int(i, 0, 0)));
        Assert.Equal(planks - 4, Stock(ResourceName.WoodPlank));
        // The ends and the middle of a line take different sprites.
        string left = play.Run("look " + at.x + " " + at.y), middle = play.Run("look " + (at.x + 1) + " " + at.y);
        Assert.Contains("tile Walls Tilemap: WoodenWall", middle);
        Assert.NotEqual(left, middle);
        Assert.Equal(0, WorldManager.instance.mapData[at.x + 1, at.y].friction);

        play.Run(Pointer(at.x, at.y), "frames 2", "button 1 down", "frames 2", Pointer(at.x + 3, at.y), "frames 2", "button 1 up", "frames 2");
        for (int i = 0; i < 4; i++)
            Assert.False(BuildManager.instance.wallsTilemap.HasTile(at + new Vector3Int(i, 0, 0)));
    }

    [Fact]
    public void FloorsLaidOnDraggedCellsAndRemoved()
    {
        Play play = new Play();
        Vector3Int at = FreeLand(2, 2);
        int planks = Stock(ResourceName.WoodPlank);
        play.Run("click BuildMenuToggle", "frames 2", "click Dark Wood Floor", "frames 2",
            Pointer(at.x, at.y), "frames 2", "button 0 down", "frames 2", Pointer(at.x + 1, at.y + 1), "frames 2", "button 0 up", "frames 2");

        Assert.Contains("tile Floors Tilemap: DarkWoodFloor", play.Run("look " + (at.x + 1) + " " + (at.y + 1)));
        Assert.Equal(planks - 4, Stock(ResourceName.WoodPlank));
        // A bridge goes only on water.
        play.Run("click Bridge", "frames 2");
        Click(play, at.x - 1, at.y);
        Assert.False(BuildManager.instance.floorsTilemap.HasTile(new Vector3Int(at.x - 1, at.y, 0)));

        Click(play, at.x, at.y, 1);
        Assert.False(BuildManager.instance.floorsTilemap.HasTile(at));
        Assert.True(BuildManager.instance.floorsTilemap.HasTile(at + new Vector3Int(1, 1, 0)));
    }
}
