/*
 * Defines a wall type as a ScriptableObject asset for the build menu and places or removes its
 * tiles on the shared walls tilemap. Each wall fills one cell: InstantiateFromList checks that
 * cell, spends the cost and calls CreateInstanceOf, which sets the tile, makes the cell impassable
 * and adds one to wallSupportIndex across a 9 by 9 square around it. RemoveFromList reverses those
 * steps for walls not on Mountain terrain, restoring friction and subtracting the same support, so
 * both methods must keep using the same square.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Lets designers create wall assets from the Unity asset menu under Build Objects.
/// </summary>
[CreateAssetMenuAttribute(fileName = "WallType", menuName = "Build Objects/Wall", order = 1)]
public class WallAsset : ScriptableObject, IBuildMenuAsset
{
    // BUILDING SETTINGS
    public WallTile wallTile;
    /// <summary>
    /// Key for the localized display name returned by GetName.
    /// </summary>
    public WallName wallName;
    public RotationSettings rotationSettings;
    /// <summary>
    /// Returned by IsInDemo for the build menu.
    /// </summary>
    public bool includeInDemo;

    // ECONOMY
    public List<ResourceAmountPair> resourceCost;

    // DESCRIPTIONS
    public string UIFlavorTextKey;

    #region "UTILITY"
    public BuildMenuAssetType GetBuildMenuAssetType()
    {
        // Fixed category that lets build menu code tell walls apart from structures.
        return BuildMenuAssetType.Wall;
    }
    public string GetUIFlavorText()
    {
        return LocalizationManager.instance.GetUIText(this.UIFlavorTextKey);
    }
    public List<ResourceAmountPair> GetResourceCost()
    {
        return this.resourceCost;
    }
    public List<ResourceAmountPair> GetResourceUsage()
    {
        // Walls neither use nor produce resources, so the usage, prerequisite, profession and
        // production getters below all return null.
        return null;
    }
    public List<StructureAsset> GetRequiredStructures()
    {
        return null;
    }

    public List<NPCProfessionName> GetRequiredProfessions()
    {
        return null;
    }

    public List<ResourceAmountPair> GetResourceProduction()
    {
        return null;
    }
    public bool IsInDemo()
    {
        return this.includeInDemo;
    }
    public string GetName()
    {
        return LocalizationManager.instance.GetDisplayName(this.wallName);
    }
    public Sprite GetMenuGraphics()
    {
        // The menu icon is the wall tile's own sprite, so the asset keeps no separate menu sprite.
        return this.wallTile.sprite;
    }
    public Color GetTileSpriteColor()
    {
        // Unlike structures, the preview tint follows the configured tile's colour.
        return this.wallTile.color;
    }
    public RotationSettings GetRotationSettings()
    {
        return this.rotationSettings;
    }
    public PlayerManagerState GetBuildState()
    {
        return PlayerManagerState.BuildWall;
    }
    #endregion
    #region "ObjectManagement"
    /// <summary>
    /// Static, so it removes any wall on the walls tilemap, whatever its type; returns whether
    /// anything was removed.
    /// </summary>
    public static bool RemoveFromList(List<Vector3Int> posList)
    {
        bool somethingGotRemoved = false;
        foreach (Vector3Int pos in posList)
        {
            if (!WorldManager.IsWithinMapBoundaries(pos))
                //If not in boundaries skip
                continue;
            if (BuildManager.instance.wallsTilemap.HasTile(pos))
            {
                // Wall tiles on Mountain terrain are never removed, and they do not count toward
                // the result.
                if(WorldManager.instance.mapData[pos.x, pos.y].terrainType != TerrainTypeName.Mountain) //<- If it's not a map border
                {
                    // Restores terrain friction, undoing the zero set when the wall was placed.
                    WorldManager.instance.mapData[pos.x, pos.y].friction = WorldManager.GetTerrainTypeFriction(WorldManager.instance.mapData[pos.x, pos.y].terrainType);
                    BuildManager.instance.wallsTilemap.SetTile(pos, null);
                    // Takes back the wall support CreateInstanceOf gave the cells around it.
                    for (int x = -4; x < 5; x++)
                    {
                        for (int y = -4; y < 5; y++)
                        {
                            Vector3Int newPos = new Vector3Int(pos.x + x, pos.y + y, 0);
                            if (WorldManager.IsWithinMapBoundaries(newPos))
                                WorldManager.instance.mapData[newPos.x, newPos.y].wallSupportIndex -= 1;
                        }
                    }
                    somethingGotRemoved = true;
                }

            }
        }
        // Raised at most once per batch, after all removals.
        if (somethingGotRemoved)
            EventManager.TriggerEvent(EventName.WorldHasChanged);
        return somethingGotRemoved;
    }
    public Tile GetInstanceOfTile()
    {
        // Creates the tile from wallTile's runtime type so a WallTile subclass keeps its own
        // behaviour.
        WallTile instance = (WallTile)ScriptableObject.CreateInstance(wallTile.GetType());
        // The copy carries no GameObject, so placing it as a preview tile spawns no Wall object.
        instance.gameObject = null;
        instance.sprites = this.wallTile.sprites;
        instance.randomCenter = this.wallTile.randomCenter;
        instance.behavior = this.wallTile.behavior;
        return instance;
    }
    public void InstantiateFromList(List<Vector3Int> posList)
    {
        bool somethingGotBuilt = false;
        foreach (Vector3Int pos in posList)
        {
            bool isFree = true;
            // Bounds are tested first so the mapData lookups after it stay in range; a second
            // entry for a cell built earlier in the same call fails the HasTile check.
            if (!WorldManager.IsWithinMapBoundaries(pos) || BuildManager.instance.wallsTilemap.HasTile(pos) || WorldManager.instance.mapData[pos.x, pos.y].terrainType == TerrainTypeName.Water || WorldManager.instance.mapData[pos.x, pos.y].terrainType == TerrainTypeName.Mountain || WorldManager.instance.mapData[pos.x, pos.y].structureScript != null || NPCManager.instance.IsNPCAtPos(pos))
            {
                isFree = false;
            }

            if (isFree)
            {
                // Cost is charged per wall placed; if spending fails, that cell is skipped and the
                // loop continues.
                if (EconomyManager.instance.SpendPlayerResources(this.resourceCost, pos))
                {
                    somethingGotBuilt = true;
                    CreateInstanceOf(pos);
                }
            }
        }
        if (somethingGotBuilt)
            SoundManager.instance.PlaySFX(SFXName.PlaceObject);

    }
    public void CreateInstanceOf(Vector3Int pos)
    {
        // Writes this asset onto the Wall component of the tile's template object before SetTile,
        // so the object the tilemap creates for this cell is linked to this wall type.
        wallTile.gameObject.GetComponent<Wall>().wallType = this;
        BuildManager.instance.wallsTilemap.SetTile(pos, wallTile);
        WorldManager.instance.mapData[pos.x, pos.y].friction = 0;
        // Raised for every single wall placed, not once per batch.
        EventManager.TriggerEvent(EventName.WorldHasChanged);
        //Update Mapdata wall support ints
        for (int x = -4; x < 5; x++)
        {
            for (int y = -4; y < 5; y++)
            {
                Vector3Int newPos = new Vector3Int(pos.x + x, pos.y + y, 0);
                if (WorldManager.IsWithinMapBoundaries(newPos))
                    WorldManager.instance.mapData[newPos.x, newPos.y].wallSupportIndex += 1;
            }
        }
    }

    #endregion
}
