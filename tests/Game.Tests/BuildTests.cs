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

        play.Run(Play.ClickAt(at.x, at.y, 1));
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

        play.Run(Play.Pointer(at.x, at.y), "frames 2", "button 1 down", "frames 2", Play.Pointer(at.x + 3, at.y), "frames 2", "button 1 up", "frames 2");
        for (int i = 0; i < 4; i++)
            Assert.False(BuildManager.instance.wallsTilemap.HasTile(at + new Vector3Int(i, 0, 0)));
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
