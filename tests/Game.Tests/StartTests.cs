/*
 * Starts full games through Play and checks what the map button sets up. There is one instance of
 * each manager, and the scene loader is gone. The map is 64 by 64 with terrain, walls and clay,
 * and the families stand on walkable cells. The HUD text, the children's inherited stats and the
 * night overlay are also checked. Each test builds its own Play, and the checks read the managers'
 * static instances from that game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 and 2: a game started from the menu, its world, families, HUD and clock.</summary>
public class StartTests
{
    [Fact]
    public void MapButtonStartsMainGameWithWorldFamiliesAndStock()
    {
        // Starting with "Mountains" selects that map type in the config, which the next assertion
        // reads back.
        Play play = new Play("Mountains");

        Assert.Equal(MapTypeName.Mountains, GameManager.instance.config.mapType);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<WorldManager>());
        Assert.Single(Object.FindObjectsOfType<NPCManager>());
        Assert.Single(Object.FindObjectsOfType<PlayerManager>());
        Assert.Single(Object.FindObjectsOfType<BuildManager>());
        // The loader that swapped scenes must not survive into the started game.
        Assert.Empty(Object.FindObjectsOfType<SwapSceneLoader>());

        WorldManager world = WorldManager.instance;
        Assert.Equal((64, 64), (world.mapData.GetLength(0), world.mapData.GetLength(1)));
        int mountains = 0;
        for (int x = 0; x < 64; x++)
            for (int y = 0; y < 64; y++)
            {
                MapData cell = world.mapData[x, y];
                // Each cell's friction must equal the value its terrain type gives. This keeps the
                // pathfinder's walkability in step with the terrain.
                Assert.Equal(WorldManager.GetTerrainTypeFriction(cell.terrainType), cell.friction);
                Vector3Int p = new Vector3Int(x, y, 0);
                if (cell.terrainType == TerrainTypeName.Mountain)
                {
                    mountains++;
                    // Every mountain cell also has a wall tile. Clay, checked below, must cover
                    // every cell.
                    Assert.True(BuildManager.instance.wallsTilemap.HasTile(p));
                }
                Assert.True(world.clayTilemap.HasTile(p));
            }
        Assert.True(mountains > 0);

        // Uses at least as many families as the config asks for, never fewer.
        Assert.True(NPCManager.instance.NPCFamilyDatabase.Count >= GameManager.instance.config.numberOfFamilies);
        foreach (NPC npc in NPCManager.instance.NPCDatabase.Values.Where(n => n.alive))
            Assert.True(world.mapData[npc.currentPositionInGrid.x, npc.currentPositionInGrid.y].friction > 0);

        // "look" dumps the HUD. It must show the body sprite and a resource amount of 100, and
        // nothing it printed may be an error or an exception.
        string look = play.Run("look");
        Assert.Contains("sprite Body", look);
        Assert.Contains("text Amount: 100", look);
        Assert.DoesNotContain("Error:", play.Output);
        Assert.DoesNotContain("Exception:", play.Output);
    }

    [Fact]
    public void MostGeneratedNPCsLiveAndChildrenTakeTheirParentsStats()
    {
        new Play();
        List<NPC> npcs = NPCManager.instance.NPCDatabase.Values.ToList();
        // Partners and children are dead on a roll of one in four.
        Assert.True(npcs.Count(n => n.alive) > npcs.Count(n => !n.alive));
        // A son takes strength and intelligence from his father and charisma from his mother, a
        // daughter the other way round, scaled by age over 60.
        foreach (NPC child in npcs.Where(n => n.mom != null))
        {
            // A worked case: a 30-year-old son has share 0.5, so a father with STR 15 gives
            // (int)7.5, which is STR 7.
            float share = child.age / 60.0f;
            NPC same = child.gender == NPCGender.Male ? child.dad : child.mom;
            NPC other = child.gender == NPCGender.Male ? child.mom : child.dad;
            Assert.Equal((int)(same.STR * share), child.STR);
            Assert.Equal((int)(other.CHAR * share), child.CHAR);
            Assert.Equal((int)(same.INT * share), child.INT);
        }
    }

    [Fact]
    public void ClockRunsWithFramesAndNightOverlayFollowsTheHour()
    {
        Play play = new Play();
        GameManager clock = GameManager.instance;
        // There is exactly one NightShader. Its image alpha is the darkness, and a fresh game
        // starts fully clear at 0.
        Image overlay = Object.FindObjectsOfType<NightShader>().Single().image;
        Assert.Equal(0f, overlay.color.a);

        // Sets 19:29 and then runs 10 frames, so the clock moves on before the alpha is read.
        // Expected is a small alpha in a narrow band.
        clock.hours = 19;
        clock.minutes = 29;
        play.Run("frames 10");
        Assert.InRange(overlay.color.a, 0.09f, 0.15f);
        clock.hours = 23;
        play.Run("frames 10");
        // At 23:00 the overlay reaches 0.4, compared to three decimals.
        Assert.Equal(0.4f, overlay.color.a, 3);
    }
}
