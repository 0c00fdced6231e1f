/*
 * Defines a buildable zone type and the painting logic that turns lists of map cells into zones.
 * InstantiateFromList sorts painted cells into cells to add and cells to take from other zones. It
 * then either extends the selected zone or creates a new zone through CreateZoneFromList.
 * RemoveFromList clears cells from their zones, destroys zones left empty, and turns any extra
 * pieces reported by DFSSplitSearch into new zones. These paths keep four things in step:
 * WorldManager's per-cell zone references, the zones tilemap, and each zone's roomTiles,
 * structures and mountainTiles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "ZoneType", menuName = "Build Objects/ZoneType", order = 3)]
public class ZoneAsset : ScriptableObject, IBuildMenuAsset {
    /// <summary>
    /// Source of the sprite, colour and flags used for the menu icon, for tilemap painting and by
    /// GetInstanceOfTile.
    /// </summary>
    public ZoneTile zoneTile;
    public ZoneName zoneName;
    public ZoneCategory zoneCategory;
    public RotationSettings rotationSettings;

    public bool includeInDemo;

    //requirements to build the zone
    public List<NPCProfessionName> requiredProfessions;
    /// <summary>
    /// Returned as-is by GetRequiredStructures, which the zone context menu lists under its
    /// requires label.
    /// </summary>
    public List<StructureAsset> requiredStructures;

    /// <summary>
    /// Localization key that GetUIFlavorText looks up again on every call.
    /// </summary>
    public string UIFlavorTextKey;


    public BuildMenuAssetType GetBuildMenuAssetType() {
        return BuildMenuAssetType.Zone;
    }
    
    public string GetUIFlavorText() {
        return LocalizationManager.instance.GetUIText(UIFlavorTextKey);
    }

    public List<StructureAsset> GetRequiredStructures() {
        return requiredStructures;
    }
    public List<NPCProfessionName> GetRequiredProfessions() {
        return requiredProfessions;
    }

    /// <summary>
    /// These three resource methods return null rather than an empty list, so a caller gets null
    /// for any zone type.
    /// </summary>
    public List<ResourceAmountPair> GetResourceCost() {
        return null;
    }
    public List<ResourceAmountPair> GetResourceUsage() {
        return null;
    }
    public List<ResourceAmountPair> GetResourceProduction() {
        return null;
    }

    public bool IsInDemo() { return includeInDemo; }

    public string GetName() {
        return LocalizationManager.instance.GetDisplayName(zoneName);
    }
    public Sprite GetMenuGraphics() { return zoneTile.sprite; }

    
    public Color GetTileSpriteColor() { return zoneTile.color; }
    
    public PlayerManagerState GetBuildState() { return PlayerManagerState.BuildRoom; }

    public RotationSettings GetRotationSettings() { return rotationSettings; }

    /// <summary>
    /// Clears each in-bounds cell from its zone and returns true if at least one cell held a zone.
    /// Out-of-bounds cells are skipped. Zones left with no tiles are destroyed. Every other zone
    /// touched is recorded once in modifiedZoneDB and checked afterwards for pieces to split off.
    /// </summary>
    public static bool RemoveFromList(List<Vector3Int> posList) {
        bool shouldChange = false;
        Dictionary<int, Zone> modifiedZoneDB = new Dictionary<int, Zone>();
        foreach (Vector3Int pos in posList) {
            if (WorldManager.IsWithinMapBoundaries(pos)) {
                Zone zone = WorldManager.instance.mapData[pos.x, pos.y].zoneScript;
                if (zone != null) {
                    shouldChange = true;
                    zone.roomTiles.Remove(pos);
                    // A structure or mountain on the cell is also dropped from the zone, so its
                    // bookkeeping matches roomTiles; mountain entries are always keyed with z = 0.
                    if (WorldManager.instance.mapData[pos.x, pos.y].structureScript != null) zone.RemoveZoneStructure(WorldManager.instance.mapData[pos.x, pos.y].structureScript);
                    if (WorldManager.instance.mapData[pos.x, pos.y].terrainType == TerrainTypeName.Mountain) zone.mountainTiles.Remove(new Vector3Int(pos.x, pos.y, 0));
                    WorldManager.instance.mapData[pos.x, pos.y].zoneObject = null;
                    WorldManager.instance.mapData[pos.x, pos.y].zoneScript = null;
                    BuildManager.instance.zonesTilemap.SetTile(pos, null);
                    if (zone.roomTiles.Count == 0) {
                        // A zone's last removed cell is what empties it, and earlier cells of the
                        // same zone had added it here. Dropping the entry keeps the split pass
                        // below away from a zone that is being destroyed.
                        if (modifiedZoneDB.ContainsKey(zone.id)) modifiedZoneDB.Remove(zone.id);
                        UnityEngine.Object.Destroy(zone.gameObject);
                    }
                    else {
                        if (!modifiedZoneDB.ContainsKey(zone.id)) modifiedZoneDB.Add(zone.id, zone);
                    }
                }
            }
        }
        // Splitting runs only after every cell has been removed, so each zone is searched once
        // however many of its cells went.
        foreach (KeyValuePair<int, Zone> kvPair in modifiedZoneDB) {
            List<List<Vector3Int>> splitZoneSearch = kvPair.Value.DFSSplitSearch();
            // The first list DFSSplitSearch returns becomes the existing zone's roomTiles, so the
            // result must hold at least one list. Each later list becomes a new zone of the same
            // zoneType with a new id.
            kvPair.Value.roomTiles = splitZoneSearch[0];
            kvPair.Value.RefreshRendering();
            for (int i = 1; i < splitZoneSearch.Count; i++) {
                // Structures and mountain tiles on a split-off piece are detached from the old zone
                // first, because CreateZoneFromList adds them again to the new zone.
                foreach (Vector3Int tile in splitZoneSearch[i]) {
                    if (WorldManager.instance.mapData[tile.x, tile.y].structureScript != null) kvPair.Value.RemoveZoneStructure(WorldManager.instance.mapData[tile.x, tile.y].structureScript);
                    if (WorldManager.instance.mapData[tile.x, tile.y].terrainType == TerrainTypeName.Mountain) kvPair.Value.mountainTiles.Remove(new Vector3Int(tile.x, tile.y, 0));
                }
                // CreateZoneFromList repoints these cells' map references and repaints them, so
                // the old zone's references on them need no clearing here.
                CreateZoneFromList(splitZoneSearch[i], kvPair.Value.zoneType);
            }
        }
        return shouldChange;
    }
    /// <summary>
    /// Builds a new in-memory FloorTile on each call, marked dynamic and copying the zone tile's
    /// sprite, flags and colour. The sprites array is shared with zoneTile, not copied.
    /// </summary>
    public Tile GetInstanceOfTile() {
        FloorTile zoneTileInstance = (FloorTile)ScriptableObject.CreateInstance(typeof(FloorTile));
        zoneTileInstance.dynamic = true;
        zoneTileInstance.sprite = zoneTile.sprite;
        zoneTileInstance.dynamicSprites = zoneTile.sprites;
        zoneTileInstance.flags = zoneTile.flags;
        zoneTileInstance.color = zoneTile.color;
        return zoneTileInstance;
    }
    
    /// <summary>
    /// Paints this zone type onto posList. If any cell is inside the selected zone, or has a
    /// selected zone at one of the first four Dictionaries.directions offsets, the whole stroke
    /// extends the selected zone. Otherwise the stroke becomes one new zone. Cells of owned zones
    /// that aren't selected are never painted.
    /// </summary>
    public void InstantiateFromList(List<Vector3Int> posList) {
        bool shouldCreateNew = true;
        Vector3Int checkTile;
        List<Vector3Int> takenPosList = new List<Vector3Int>();
        List<Vector3Int> paintablePosList = new List<Vector3Int>();
        foreach (Vector3Int pos in posList) {
            if (WorldManager.IsWithinMapBoundaries(pos)) {
                if (WorldManager.instance.mapData[pos.x, pos.y].zoneScript != null) {
                    Zone zoneScript = WorldManager.instance.mapData[pos.x, pos.y].zoneScript;
                    // A cell already in the selected zone is not repainted, but it turns
                    // shouldCreateNew false for every later cell as well.
                    if (zoneScript.selected) {
                        shouldCreateNew = false;
                    }
                    else if (!zoneScript.owned) {
                        paintablePosList.Add(pos);
                        takenPosList.Add(pos);
                    }
                }
                else {
                    paintablePosList.Add(pos);
                }
                // This neighbour check runs for every in-bounds cell while shouldCreateNew is
                // still true, including cells skipped as owned.
                if (shouldCreateNew) {
                    for (int i = 0; i < 4; i++) {
                        checkTile = new Vector3Int(pos.x + Dictionaries.directions[i, 0], pos.y + Dictionaries.directions[i, 1], 0);
                        if (WorldManager.instance.mapData[checkTile.x, checkTile.y].zoneScript != null && WorldManager.instance.mapData[checkTile.x, checkTile.y].zoneScript.selected) {
                            shouldCreateNew = false;
                        }
                    }
                }
            }
        }
        // With nothing paintable the call changes nothing and plays no sound.
        if ( paintablePosList.Count != 0) {
            // A new zone is made only outside the EditRoom state. In EditRoom, a stroke that
            // touches no selected zone changes nothing, though the sound below still plays.
            if (!shouldCreateNew || PlayerManager.instance.stateMachine.currentStateName != PlayerManagerState.EditRoom) {
                // Taken cells leave their old zones before being assigned here, which may destroy
                // or split those zones.
                RemoveFromList(takenPosList);
                if (shouldCreateNew) {
                    Zone newZone = CreateZoneFromList(paintablePosList, this);
                    PlayerManager.instance.zoneSelection = newZone;
                }
                else {
                    // Example: for a three-cell stroke with one cell in the selected zone, one in
                    // another unowned zone and one empty, the last two cells are added here. The
                    // middle cell is first removed from its old zone.
                    foreach (Vector3Int tile in paintablePosList) {
                        WorldManager.instance.mapData[tile.x, tile.y].zoneObject = PlayerManager.instance.zoneSelection.gameObject;
                        WorldManager.instance.mapData[tile.x, tile.y].zoneScript = PlayerManager.instance.zoneSelection;
                        BuildManager.instance.zonesTilemap.SetTile(tile, zoneTile);
                        if (WorldManager.instance.mapData[tile.x, tile.y].structureScript != null) WorldManager.instance.mapData[tile.x, tile.y].zoneScript.AddZoneStructure(WorldManager.instance.mapData[tile.x, tile.y].structureScript);
                        if (WorldManager.instance.mapData[tile.x, tile.y].terrainType == TerrainTypeName.Mountain) WorldManager.instance.mapData[tile.x, tile.y].zoneScript.mountainTiles.Add(new Vector3Int(tile.x, tile.y, 0)); 
                    }
                    // Cells already in the selected zone never reach paintablePosList, so only new
                    // cells are appended, unless posList repeats a cell.
                    PlayerManager.instance.zoneSelection.roomTiles.AddRange(paintablePosList);
                    PlayerManager.instance.zoneSelection.RefreshRendering();
                }
            }
            SoundManager.instance.PlaySFX(SFXName.PlaceObject);
        }
    }
    /// <summary>
    /// Creates and registers a zone from roomTiles. It takes the next id, gets a behaviour for its
    /// zone name, and collects each cell's structure and mountain entries. Every cell is then
    /// repointed to the zone and painted with roomType's tile. The passed list itself becomes
    /// zone.roomTiles, not a copy.
    /// </summary>
    static Zone CreateZoneFromList(List<Vector3Int> roomTiles, ZoneAsset roomType) {
        GameObject zoneObject = UnityEngine.Object.Instantiate(BuildManager.instance.zonePrefab);
        zoneObject.transform.SetParent(BuildManager.instance.zonesTransform);
        Zone zone = zoneObject.GetComponent<Zone>();
        // Reading the counter and then incrementing it gives each zone a distinct id while
        // roomIdCounter only grows; zonesDB.Add throws on a repeated id.
        zone.id = BuildManager.instance.roomIdCounter;
        BuildManager.instance.roomIdCounter++;
        zone.roomTiles = roomTiles;
        zone.zoneType = roomType;
        zone.zoneRPName = roomType.GetName();
        zone.structures = new Dictionary<StructureName, List<Structure>>();
        zone.mountainTiles = new List<Vector3Int>();
        CreateZoneBehavior(roomType.zoneName, zone);
        BuildManager.instance.zonesDB.Add(zone.id, zoneObject);
        foreach (Vector3Int tile in roomTiles) {
            if (WorldManager.instance.mapData[tile.x, tile.y].structureScript != null) zone.AddZoneStructure(WorldManager.instance.mapData[tile.x, tile.y].structureScript);
            if (WorldManager.instance.mapData[tile.x, tile.y].terrainType == TerrainTypeName.Mountain) zone.mountainTiles.Add(new Vector3Int(tile.x, tile.y, 0));
            WorldManager.instance.mapData[tile.x, tile.y].zoneObject = zoneObject;
            WorldManager.instance.mapData[tile.x, tile.y].zoneScript = zone;
            BuildManager.instance.zonesTilemap.SetTile(tile, roomType.zoneTile);
        }
        zone.RefreshRendering();
        return zone;
    }

    /// <summary>
    /// Maps each ZoneName to its behaviour factory and stores the result on parent.zoneBehavior. A
    /// name without a case leaves zoneBehavior null and logs an error.
    /// </summary>
    public static void CreateZoneBehavior(ZoneName zoneName, Zone parent) {
        switch (zoneName) {
            case ZoneName.Apothecary:
                parent.zoneBehavior = ZoneBehavior.ApothecaryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Cellar:
                parent.zoneBehavior = ZoneBehavior.CellarBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Cemetery:
                parent.zoneBehavior = ZoneBehavior.CemeteryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.EnchantersWorkshop:
                parent.zoneBehavior = ZoneBehavior.EnchantersWorkshopBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Hospital:
                parent.zoneBehavior = ZoneBehavior.HospitalBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Church:
                parent.zoneBehavior = ZoneBehavior.ChurchBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Library:
                parent.zoneBehavior = ZoneBehavior.LibraryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Scribery:
                parent.zoneBehavior = ZoneBehavior.ScriberyBehavior.CreateBehavior(parent);
                break;
            case ZoneName.ArtistsWorkshop:
                parent.zoneBehavior = ZoneBehavior.ArtistsWorkshopBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Barracks:
                parent.zoneBehavior = ZoneBehavior.BarracksBehavior.CreateBehavior(parent);
                break;
            case ZoneName.CityHall:
                parent.zoneBehavior = ZoneBehavior.CityHallBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Courtyard:
                parent.zoneBehavior = ZoneBehavior.CourtyardBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Garden:
                parent.zoneBehavior = ZoneBehavior.GardenBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Jail:
                parent.zoneBehavior = ZoneBehavior.JailBehavior.CreateBehavior(parent);
                break;
            case ZoneName.JewelersWorkshop:
                parent.zoneBehavior = ZoneBehavior.JewelersWorkshopBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Kitchen:
                parent.zoneBehavior = ZoneBehavior.KitchenBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Stables:
                parent.zoneBehavior = ZoneBehavior.StablesBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Treasury:
                parent.zoneBehavior = ZoneBehavior.TreasuryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Warehouse:
                parent.zoneBehavior = ZoneBehavior.WarehouseBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Bakery:
                parent.zoneBehavior = ZoneBehavior.BakeryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Blacksmithery:
                parent.zoneBehavior = ZoneBehavior.BlacksmitheryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.BowmakersWorkshop:
                parent.zoneBehavior = ZoneBehavior.BowmakersWorkshopBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Brewery:
                parent.zoneBehavior = ZoneBehavior.BreweryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Butchery:
                parent.zoneBehavior = ZoneBehavior.ButcheryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Carpentry:
                parent.zoneBehavior = ZoneBehavior.CarpentryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Farmland:
                parent.zoneBehavior = ZoneBehavior.FarmlandBehavior.CreateBehavior(parent);
                break;
            case ZoneName.FishingPool:
                parent.zoneBehavior = ZoneBehavior.FishingPoolBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Furnace:
                parent.zoneBehavior = ZoneBehavior.FurnaceBehavior.CreateBehavior(parent);
                break;
            case ZoneName.GlassMill:
                parent.zoneBehavior = ZoneBehavior.GlassMillBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Household:
                parent.zoneBehavior = ZoneBehavior.HouseholdBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Inn:
                parent.zoneBehavior = ZoneBehavior.InnBehavior.CreateBehavior(parent);
                break;
            case ZoneName.LeatherworkersWorkshop:
                parent.zoneBehavior = ZoneBehavior.LeatherworkersWorkshopBehavior.CreateBehavior(parent);
                break;
            case ZoneName.RoyalForest:
                parent.zoneBehavior = ZoneBehavior.RoyalForestBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Masonry:
                parent.zoneBehavior = ZoneBehavior.MasonryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.MiningField:
                parent.zoneBehavior = ZoneBehavior.MiningFieldBehavior.CreateBehavior(parent);
                break;
            case ZoneName.PaperMill:
                parent.zoneBehavior = ZoneBehavior.PaperMillBehavior.CreateBehavior(parent);
                break;
            case ZoneName.RopeMill:
                parent.zoneBehavior = ZoneBehavior.RopeMillBehavior.CreateBehavior(parent);
                break;
            case ZoneName.TailorsWorkshop:
                parent.zoneBehavior = ZoneBehavior.TailorsWorkshopBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Tannery:
                parent.zoneBehavior = ZoneBehavior.TanneryBehavior.CreateBehavior(parent);
                break;
            case ZoneName.Windmill:
                parent.zoneBehavior = ZoneBehavior.WindmillBehavior.CreateBehavior(parent);
                break;
            default:
                parent.zoneBehavior = null;
                Debug.LogError("Could not find behavior for a zone " + zoneName);
                break;
        }
    }
}
