/*
 * Describes one buildable floor type and places it on the map. It answers the build menu through
 * IBuildMenuAsset and sets or clears tiles on BuildManager.instance's floors tilemap:
 * InstantiateFromList filters positions, charges the cost per tile and calls CreateInstanceOf,
 * while RemoveFromList clears floors without any cost.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "FloorType", menuName = "Build Objects/Floor", order = 2)]
public class FloorAsset : ScriptableObject, IBuildMenuAsset {
    public FloorTile floorTile;
    public FloorName floorName;
    public RotationSettings rotationSettings;
    public bool includeInDemo;
    public List<ResourceAmountPair> resourceCost;
    public string UIFlavorTextKey;

    #region Interface Methods
    public BuildMenuAssetType GetBuildMenuAssetType() {
        return BuildMenuAssetType.Floor;
    }
    public string GetUIFlavorText() {
        return LocalizationManager.instance.GetUIText(UIFlavorTextKey);
    }
    public List<ResourceAmountPair> GetResourceCost() {
        return resourceCost;
    }
    /// <summary>
    /// Floors return null, not an empty list, for required structures, professions, usage and
    /// production, so callers must check for null.
    /// </summary>
    public List<StructureAsset> GetRequiredStructures() {
        return null;
    }
    public List<NPCProfessionName> GetRequiredProfessions() {
        return null;
    }
    public List<ResourceAmountPair> GetResourceUsage() {
        return null;
    }
    public List<ResourceAmountPair> GetResourceProduction() {
        return null;
    }
    #endregion

    public bool IsInDemo() {
        return includeInDemo;
    }

    public string GetName() {
        return LocalizationManager.instance.GetDisplayName(floorName);
    }

    public Sprite GetMenuGraphics() {
        return floorTile.sprite;
    }

    public Color GetTileSpriteColor() {
        return floorTile.color;
    }

    public PlayerManagerState GetBuildState() {
        return PlayerManagerState.BuildFloor;
    }

    public RotationSettings GetRotationSettings() {
        return rotationSettings;
    }

    /// <summary>
    /// Returns true when at least one in-bounds position had a floor tile to clear; an empty list,
    /// or one with no floors, gives false.
    /// </summary>
    public static bool RemoveFromList(List<Vector3Int> posList) {
        bool haveChanged = false;
        foreach (Vector3Int pos in posList) {
            if (WorldManager.IsWithinMapBoundaries(pos)) {
                if (BuildManager.instance.floorsTilemap.HasTile(pos)) {
                    BuildManager.instance.floorsTilemap.SetTile(pos, null);
                    haveChanged = true;
                }
            }
        }

        return haveChanged;
    }

    public Tile GetInstanceOfTile() {
        // Builds a new tile of the same runtime type as floorTile and copies sprite,
        // dynamicSprites, dynamic and randomCenter onto it; other fields keep their defaults.
        FloorTile floorTile = (FloorTile) ScriptableObject.CreateInstance(this.floorTile.GetType());
        floorTile.gameObject = null; // Don't let the game object carry over!
        floorTile.sprite = this.floorTile.sprite;
        floorTile.dynamicSprites = this.floorTile.dynamicSprites;
        floorTile.dynamic = this.floorTile.dynamic;
        floorTile.randomCenter = this.floorTile.randomCenter;
        return floorTile;
    }

    public void InstantiateFromList(List<Vector3Int> posList) {
        bool haveChanged = false;
        foreach (Vector3Int pos in posList) {
            // The bounds check comes first, so mapData is only indexed in range. A Bridge goes
            // only on Water; every other floor refuses Water and Mountain; no floor goes where a
            // wall tile is.
            if (WorldManager.IsWithinMapBoundaries(pos) && !BuildManager.instance.wallsTilemap.HasTile(pos) && 
                !((floorName == FloorName.Bridge && WorldManager.instance.mapData[pos.x, pos.y].terrainType != TerrainTypeName.Water) ||
                  (floorName != FloorName.Bridge && (WorldManager.instance.mapData[pos.x, pos.y].terrainType == TerrainTypeName.Water ||
                   WorldManager.instance.mapData[pos.x, pos.y].terrainType == TerrainTypeName.Mountain)))) {
                // Set before spending, so the placement sound plays once whenever any position
                // passes the checks, even if every spend fails.
                haveChanged = true;
                if (EconomyManager.instance.SpendPlayerResources(resourceCost, pos, 1f))
                    CreateInstanceOf(pos);
            }
        }

        if (haveChanged)
            SoundManager.instance.PlaySFX(SFXName.PlaceObject);
    }

    public void CreateInstanceOf(Vector3Int pos) {
        // Marks the Floor component on floorTile's game object as this type, then places floorTile
        // itself rather than a copy from GetInstanceOfTile.
        floorTile.gameObject.GetComponent<Floor>().floorType = this;
        BuildManager.instance.floorsTilemap.SetTile(pos, floorTile);
    }
}
