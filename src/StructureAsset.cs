/*
 * Defines a buildable structure type as a ScriptableObject asset that supplies the build menu with
 * its name, cost, sprites and production lists, and that places and removes structures on the
 * world grid. Placement runs per requested position: CreateCollisionMask lists the cells the
 * structure would cover, InstantiateFromList tests those cells against map bounds, existing
 * structures, walls, terrain and NPCs, spends the cost and then calls CreateInstanceOf.
 * CreateInstanceOf spawns the prefab, points every covered mapData cell at it, blocks movement for
 * structures that IsWalkable rejects, and attaches a behaviour chosen by structure name. The
 * static RemoveFromList undoes this by clearing every cell that refers to the removed object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Lets designers create instances of this asset from the Unity asset menu under Build Objects.
/// </summary>
[CreateAssetMenu(fileName = "BuildObjectType", menuName = "Build Objects/BuildObjectType", order = 4)]
public class StructureAsset : ScriptableObject, IBuildMenuAsset
{
    // BUILDING SETTINGS
    public StructureName structureName;
    /// <summary>
    /// Turns size and pivot into the covered cell rectangle for the current rotation in
    /// CreateCollisionMask.
    /// </summary>
    public RotationSettings rotationSettings;
    public Vector2Int size; // SIZE differs from CELLRECT to allow for pivot placement, changes based on rotation
    public Vector2Int pivot; // PIVOT is the IN-GRID pivot, and is used to generate the sprite pivot and adjust size based on rotation
    public Sprite menuSprite;
    /// <summary>
    /// GetInstanceOfTile uses only the first entry, so at least one entry is required before
    /// hovering.
    /// </summary>
    public SpritesByRotation[] sprites;
    /// <summary>
    /// Any value other than None gives each placed structure its own inventory from EconomyManager.
    /// </summary>
    public InventoryType inventoryType;
    /// <summary>
    /// Capacity applied to that inventory; it is ignored when inventoryType is None.
    /// </summary>
    public float invCapacity;
    /// <summary>
    /// Returned by IsInDemo for the build menu.
    /// </summary>
    public bool includeInDemo;

    // ECONOMY
    public List<ResourceAmountPair> resourceCost;
    public List<ResourceAmountPair> resourceUsage; // Only for production structures, otherwise returns null
    public List<ResourceAmountPair> resourceProduction; // Only for production structures, otherwise returns null
    /// <summary>
    /// Gates GetResourceUsage and GetResourceProduction; when false, both return null even if the
    /// lists are filled in.
    /// </summary>
    public bool isProductionStructure;

    // DESCRIPTIONS
    public string UIFlavorTextKey;

    #region "UTILITY"
    public BuildMenuAssetType GetBuildMenuAssetType()
    {
        // Fixed category that lets build menu code tell structures apart from walls.
        return BuildMenuAssetType.Structure;
    }
    public string GetUIFlavorText()
    {
        // The key is resolved through LocalizationManager on each call, so the text follows the
        // current language.
        return LocalizationManager.instance.GetUIText(this.UIFlavorTextKey);
    }
    public List<StructureAsset> GetRequiredStructures()
    {
        // Structures declare no prerequisite structures; callers must handle null rather than an
        // empty list.
        return null;
    }
    public List<ResourceAmountPair> GetResourceCost()
    {
        return this.resourceCost;
    }
    public List<ResourceAmountPair> GetResourceUsage()
    {
        // Returns the list only for production structures, so a non-production asset with a filled
        // list still reports null.
        if (this.isProductionStructure)
            return this.resourceUsage;
        else
            return null;
    }
    public List<ResourceAmountPair> GetResourceProduction()
    {
        // Same gate as GetResourceUsage: null unless isProductionStructure is set.
        if(this.isProductionStructure)
            return this.resourceProduction;
        else
            return null;
    }
    public bool IsInDemo()
    {
        return this.includeInDemo;
    }
    public string GetName()
    {
        // Display name comes from localization keyed by the structure enum, not from the asset
        // file name.
        return LocalizationManager.instance.GetDisplayName(this.structureName);
    }
    public Sprite GetMenuGraphics()
    {
        return this.menuSprite;
    }
    public Color GetTileSpriteColor()
    {
        // Every structure asset returns this same fixed colour; wall assets return their tile's
        // colour instead.
        return new Color(255, 255, 255, 1);
    }
    public PlayerManagerState GetBuildState()
    {
        // Tells PlayerManager which build mode to enter when this asset is picked.
        return PlayerManagerState.BuildStructure;
    }
    public RotationSettings GetRotationSettings()
    {
        return this.rotationSettings;
    }
    // Currently only used for hovering so will always be default rotation
    public Tile GetInstanceOfTile()
    {
        // Builds a fresh CursorTile on every call and gives it the sprite set at index 0; an empty
        // sprites array throws here.
        CursorTile instance = (CursorTile)ScriptableObject.CreateInstance(typeof(CursorTile));
        instance.sprites = this.sprites[0];
        instance.rotatable = true;
        return instance;
    }
    #endregion
    #region "ObjectManagement"
    /// <summary>
    /// Positions are handled in list order, and each built structure writes its cells into mapData
    /// before the next position is checked, so a later position overlapping an earlier one fails
    /// the structureScript test and is skipped.
    /// </summary>
    public void InstantiateFromList(List<Vector3Int> posList)
    {
        // Tracks whether at least one structure was placed, so the sound plays once per call
        // rather than once per structure.
        bool somethingGotBuilt = false;
        foreach (Vector3Int pos in posList)
        {
            //Collision mask reads origin point for 1x1 objects
            List<Vector3Int> collisionMask = this.CreateCollisionMask(pos);

            // Stays true for an empty mask, since no cell check runs then.
            bool isFree = true;
            foreach (Vector3Int p in collisionMask)
            {
                // Check if in map boundaries; a cell outside them is not looked up any further
                if (!WorldManager.IsWithinMapBoundaries(p))
                {
                    // Stops before mapData is indexed with out-of-range coordinates; the other
                    // failed checks below do not break, but once false the flag never returns to
                    // true.
                    isFree = false;
                    break;
                }
                // Check if in spot is already taken
                if (WorldManager.instance.mapData[p.x, p.y].structureScript != null)
                    isFree = false;
                // Mines are exempt from the wall-tile check, so they can be placed on cells that
                // already hold a wall.
                if (this.structureName != StructureName.Mine && BuildManager.instance.wallsTilemap.HasTile(p))
                    isFree = false;
                //Check for terrain requirements
                if (structureName == StructureName.FarmSpot && WorldManager.instance.mapData[p.x, p.y].terrainType == TerrainTypeName.Forest || structureName != StructureName.FishingNet && WorldManager.instance.mapData[p.x, p.y].terrainType == TerrainTypeName.Water || structureName == StructureName.FishingNet && WorldManager.instance.mapData[p.x, p.y].terrainType != TerrainTypeName.Water || (structureName != StructureName.FarmSpot && structureName != StructureName.TreeSpot && NPCManager.instance.IsNPCAtPos(p)))
                    isFree = false;
                // A fishing spot needs water on at least one of its eight neighbours. p lies inside
                // the map boundaries, so each neighbour is still inside mapData.
                if (structureName == StructureName.FishingSpot)
                {
                    // Since the water-terrain test above already rejects a FishingSpot on a water
                    // cell, the spot itself stands on land and only its neighbours may be water.
                    bool adjacentToWater = false;
                    // These four explicit checks cover the diagonal neighbours.
                    if (WorldManager.instance.mapData[p.x + 1, p.y + 1].terrainType == TerrainTypeName.Water)
                        adjacentToWater = true;
                    if (WorldManager.instance.mapData[p.x - 1, p.y - 1].terrainType == TerrainTypeName.Water)
                        adjacentToWater = true;
                    if (WorldManager.instance.mapData[p.x + 1, p.y - 1].terrainType == TerrainTypeName.Water)
                        adjacentToWater = true;
                    if (WorldManager.instance.mapData[p.x - 1, p.y + 1].terrainType == TerrainTypeName.Water)
                        adjacentToWater = true;
                    // Adds the first four offsets from Dictionaries.directions to complete the
                    // neighbour test.
                    for (int i = 0; i < 4; i++)
                        if (WorldManager.instance.mapData[p.x + Dictionaries.directions[i, 0], p.y + Dictionaries.directions[i, 1]].terrainType == TerrainTypeName.Water)
                            adjacentToWater = true;
                    if (!adjacentToWater)
                        isFree = false;
                }
            }

            //If it's free build an instance of object
            if (isFree)
            {
                // Resources are only spent after every cell has passed; if spending fails, this
                // position is left unbuilt and the loop moves on.
                if (EconomyManager.instance.SpendPlayerResources(this.resourceCost, pos))
                {
                    somethingGotBuilt = true;
                    // Reuses the mask already computed, so the cells written into mapData are
                    // exactly the cells that were checked.
                    this.CreateInstanceOf(pos, collisionMask);
                }
            }
        }
        if (somethingGotBuilt)
        {
            // Played once for the whole batch.
            SoundManager.instance.PlaySFX(SFXName.PlaceObject);
        }

    }
    /// <summary>
    /// Static, so it removes any structure type, not only the asset it is called on; returns
    /// whether anything was removed.
    /// </summary>
    public static bool RemoveFromList(List<Vector3Int> posList)
    {
        // Also gates the WorldHasChanged event, so it fires at most once per call.
        bool somethingGotRemoved = false;
        foreach (Vector3Int pos in posList)
        {
            // Skipping out-of-bounds positions keeps the mapData lookup below in range.
            if (!WorldManager.IsWithinMapBoundaries(pos))
                //If not in boundaries skip
                continue;
            // Every cell of a multi-cell structure points at the same object, so all of them are
            // cleared with the listed one.
            GameObject structureObject = WorldManager.instance.mapData[pos.x, pos.y].structureObject;
            // A position whose structure was already cleared earlier in the same call finds null
            // here and is skipped, so listing several cells of one structure removes it only once.
            if (structureObject != null)
            {
                // Uses the zone of the listed cell, which for a multi-cell structure may not be
                // the pivot cell used when the structure was added to a zone.
                if(WorldManager.instance.mapData[pos.x, pos.y].zoneScript != null)
                {
                    WorldManager.instance.mapData[pos.x, pos.y].zoneScript.RemoveZoneStructure(WorldManager.instance.mapData[pos.x, pos.y].structureScript);
                }
                // Destroy is only queued here; the reference stays usable for the comparison in
                // the scan below.
                UnityEngine.Object.Destroy(structureObject);
                // Scans the whole map for each removed structure, so on a 100 by 100 map that is
                // 10,000 cell checks per removal.
                for (int x = 0; x < WorldManager.instance.columns; x++)
                    for (int y = 0; y < WorldManager.instance.rows; y++)
                        if (WorldManager.instance.mapData[x, y].structureObject == structureObject)
                        {
                            // Restores movement cost from the terrain, undoing the zero friction
                            // set for non-walkable structures; walkable ones get the same terrain
                            // value back.
                            WorldManager.instance.mapData[x, y].friction = WorldManager.GetTerrainTypeFriction(WorldManager.instance.mapData[x, y].terrainType);
                            WorldManager.instance.mapData[x, y].structureObject = null;
                            WorldManager.instance.mapData[x, y].structureScript = null;
                        }
                somethingGotRemoved = true;
            }
        }
        if (somethingGotRemoved)
            EventManager.TriggerEvent(EventName.WorldHasChanged);
        return somethingGotRemoved;
    }
    //Used to create a single instance of object at a pos
    public void CreateInstanceOf(Vector3Int pos, List<Vector3Int> collisionMask)
    {
        // Spawns a copy of the shared structure prefab; this asset supplies the type-specific data
        // afterwards.
        GameObject instance = UnityEngine.Object.Instantiate(BuildManager.instance.structurePrefab);

        //Position instance in World
        Vector3 cellPos = WorldManager.instance.worldGrid.GetCellCenterLocal(pos);
        // Ties depth to the vertical position: a cell centre at y 10 gets z 0.01 and one at y 20
        // gets 0.02.
        cellPos.z = 0.001f * cellPos.y;

        instance.transform.position = cellPos;
        // Parenting after positioning keeps the world position just set, since Unity's parent
        // setter preserves world placement by default.
        instance.transform.parent = BuildManager.instance.objectsTransform;

        Structure instanceScript = instance.GetComponent<Structure>();
        instanceScript.structureAsset = this;
        // Every newly built structure starts with set ID 0.
        instanceScript.setID = 0;
        // Read back from the final transform so positionInGrid matches the cell the object
        // actually sits in.
        instanceScript.positionInGrid = WorldManager.instance.worldGrid.WorldToCell(instance.transform.position);

        instanceScript.RefreshSprite();

        if (inventoryType != InventoryType.None)
        {
            // Each structure gets its own inventory instance; none is created for
            // InventoryType.None, so inventory stays unset then.
            instanceScript.inventory = EconomyManager.instance.CreateInventory(inventoryType);
            instanceScript.inventory.SetCapacity(invCapacity);
        }

        //Adjust WorldData Layer for walkways and logic
        foreach (Vector3Int p in collisionMask)
        {
            //Reference objects in mapData
            WorldManager.instance.mapData[p.x, p.y].structureObject = instance;
            // All mask cells point at the same object and script; RemoveFromList relies on this to
            // find and clear every cell of the structure.
            WorldManager.instance.mapData[p.x, p.y].structureScript = instanceScript;
            //Adjust for impassables
            if (!IsWalkable(this.structureName))
                WorldManager.instance.mapData[p.x, p.y].friction = 0;
        }
        // Only non-walkable structures change friction, so only they announce a world change here;
        // walkable ones such as doors leave movement costs as they are.
        if (!IsWalkable(this.structureName))
            EventManager.TriggerEvent(EventName.WorldHasChanged);

        // Set after the mapData cells are filled in; names without a case in CreateObjectBehavior
        // get a null behaviour.
        instanceScript.structureBehavior = CreateObjectBehavior(instanceScript);

        // Only the pivot cell pos is terraformed, not the other cells of the mask.
        if (structureName == StructureName.FarmSpot)
        {
            //Terraform center position to Clay
            WorldGenerator.Terraform(TerrainTypeName.Clay, pos);
        }

        // Zone membership is decided by the pivot cell alone.
        if (WorldManager.instance.mapData[pos.x, pos.y].zoneScript != null)
        {
            WorldManager.instance.mapData[pos.x, pos.y].zoneScript.AddZoneStructure(instanceScript);
        }
    }
    /// <summary>
    /// True only for TreeSpot, FarmSpot and the seven door and gate names; every other structure
    /// blocks movement when placed.
    /// </summary>
    public static bool IsWalkable(StructureName objectName)
    {
        bool result;
        switch (objectName)
        {
            case StructureName.TreeSpot:
                result = true;
                break;
            case StructureName.FarmSpot:
                result = true;
                break;
            case StructureName.WoodenDoor:
                result = true;
                break;
            case StructureName.HeavyDoor:
                result = true;
                break;
            case StructureName.IronBarsDoor:
                result = true;
                break;
            case StructureName.IronDoor:
                result = true;
                break;
            case StructureName.IronFenceGate:
                result = true;
                break;
            case StructureName.WoodenFenceGate:
                result = true;
                break;
            case StructureName.WoodenGate:
                result = true;
                break;
            default:
                result = false;
                break;
        }
        return result;
    }
    /// <summary>
    /// Maps each structure name to a behaviour factory; many names share a class, such as
    /// WorkStructureBehavior for workstations, StorageBehavior for storage and DoorBehavior for
    /// doors and gates, and unlisted names get null.
    /// </summary>
    private IStructureBehavior CreateObjectBehavior(Structure parent)
    {
        IStructureBehavior result;
        switch (this.structureName)
        {
            case StructureName.Chair:
                result = StructureBehavior.SitFurnitureBehavior.CreateBehavior(parent);
                break;
            case StructureName.ArmChair:
                result = StructureBehavior.SitFurnitureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Bench:
                result = StructureBehavior.SitFurnitureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Library:
                result = StructureBehavior.LibraryBehavior.CreateBehavior(parent);
                break;
            case StructureName.Table:
                result = StructureBehavior.TableBehavior.CreateBehavior(parent);
                break;
            case StructureName.CheapBed:
                result = StructureBehavior.BedBehavior.CreateBehavior(parent);
                break;
            case StructureName.Bed:
                result = StructureBehavior.BedBehavior.CreateBehavior(parent);
                break;
            case StructureName.Anvil:
                result = StructureBehavior.AnvilBehavior.CreateBehavior(parent);
                break;
            case StructureName.Barrel:
                result = StructureBehavior.BarrelBehavior.CreateBehavior(parent);
                break;
            case StructureName.Cauldron:
                result = StructureBehavior.CauldronBehavior.CreateBehavior(parent);
                break;
            case StructureName.FlailingSpot:
                result = StructureBehavior.FlailingSpotBehavior.CreateBehavior(parent);
                break;
            case StructureName.FishingSpot:
                result = StructureBehavior.FishingSpotBehavior.CreateBehavior(parent);
                break;
            case StructureName.Furnace:
                result = StructureBehavior.FurnaceBehavior.CreateBehavior(parent);
                break;
            case StructureName.Trellis:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.KitchenTable:
                result = StructureBehavior.KitchenTableBehavior.CreateBehavior(parent);
                break;
            case StructureName.Log:
                result = StructureBehavior.LogBehavior.CreateBehavior(parent);
                break;
            case StructureName.Loom:
                result = StructureBehavior.LoomBehavior.CreateBehavior(parent);
                break;
            case StructureName.Mill:
                result = StructureBehavior.MillBehavior.CreateBehavior(parent);
                break;
            case StructureName.Oven:
                result = StructureBehavior.OvenBehavior.CreateBehavior(parent);
                break;
            case StructureName.SpinningWheel:
                result = StructureBehavior.SpinningWheelBehavior.CreateBehavior(parent);
                break;
            case StructureName.TreeSpot:
                result = StructureBehavior.TreeBehavior.CreateBehavior(parent);
                break;
            case StructureName.Well:
                result = StructureBehavior.WellBehavior.CreateBehavior(parent);
                break;
            case StructureName.Whetstone:
                result = StructureBehavior.WhetstoneBehavior.CreateBehavior(parent);
                break;
            case StructureName.WoodBlock:
                result = StructureBehavior.WoodBlockBehavior.CreateBehavior(parent);
                break;
            case StructureName.BookStand:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Desk:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.AlchemyTable:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.JewelcraftingTable:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Beehive:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Churn:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.EnchantTable:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Feeder:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.FishingNet:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.FlowerPot:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Mine:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.PaperDrier:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.PaperSiv:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.PaperMasher:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.Tub:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.RopeWalk:
                result = StructureBehavior.WorkStructureBehavior.CreateBehavior(parent);
                break;
            case StructureName.WorkTable:
                result = StructureBehavior.WorkTableBehavior.CreateBehavior(parent);
                break;
            case StructureName.BarrelStorage:
                result = StructureBehavior.StorageBehavior.CreateBehavior(parent);
                break;
            case StructureName.Chest:
                result = StructureBehavior.StorageBehavior.CreateBehavior(parent);
                break;
            case StructureName.Regal:
                result = StructureBehavior.StorageBehavior.CreateBehavior(parent);
                break;
            case StructureName.CaskStorage:
                result = StructureBehavior.StorageBehavior.CreateBehavior(parent);
                break;
            case StructureName.BagStorage:
                result = StructureBehavior.StorageBehavior.CreateBehavior(parent);
                break;
            case StructureName.WoodStorage:
                result = StructureBehavior.StorageBehavior.CreateBehavior(parent);
                break;
            case StructureName.StoneStorage:
                result = StructureBehavior.StorageBehavior.CreateBehavior(parent);
                break;
            case StructureName.FarmSpot:
                result = StructureBehavior.PlantBehavior.CreateBehavior(parent);
                break;
            case StructureName.WoodenDoor:
                result = StructureBehavior.DoorBehavior.CreateBehavior(parent);
                break;
            case StructureName.HeavyDoor:
                result = StructureBehavior.DoorBehavior.CreateBehavior(parent);
                break;
            case StructureName.IronDoor:
                result = StructureBehavior.DoorBehavior.CreateBehavior(parent);
                break;
            case StructureName.IronBarsDoor:
                result = StructureBehavior.DoorBehavior.CreateBehavior(parent);
                break;
            case StructureName.WoodenGate:
                result = StructureBehavior.DoorBehavior.CreateBehavior(parent);
                break;
            case StructureName.WoodenFenceGate:
                result = StructureBehavior.DoorBehavior.CreateBehavior(parent);
                break;
            case StructureName.IronFenceGate:
                result = StructureBehavior.DoorBehavior.CreateBehavior(parent);
                break;
            default:
                result = null;
                break;
        }
        return result;
    }
    /// <summary>
    /// Uses the same name-to-behaviour mapping as CreateObjectBehavior, so a structure's required
    /// professions come from the behaviour class it gets; the two switches must be changed together
    /// to stay consistent, and unlisted names return null.
    /// </summary>
    public List<NPCProfessionName> GetRequiredProfessions()
    {
        List<NPCProfessionName> result;
        switch (this.structureName)
        {
            case StructureName.Chair:
                result = StructureBehavior.SitFurnitureBehavior.GetRequiredProfessions();
                break;
            case StructureName.ArmChair:
                result = StructureBehavior.SitFurnitureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Bench:
                result = StructureBehavior.SitFurnitureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Library:
                result = StructureBehavior.LibraryBehavior.GetRequiredProfessions();
                break;
            case StructureName.Table:
                result = StructureBehavior.TableBehavior.GetRequiredProfessions();
                break;
            case StructureName.CheapBed:
                result = StructureBehavior.BedBehavior.GetRequiredProfessions();
                break;
            case StructureName.Bed:
                result = StructureBehavior.BedBehavior.GetRequiredProfessions();
                break;
            case StructureName.Anvil:
                result = StructureBehavior.AnvilBehavior.GetRequiredProfessions();
                break;
            case StructureName.Barrel:
                result = StructureBehavior.BarrelBehavior.GetRequiredProfessions();
                break;
            case StructureName.Cauldron:
                result = StructureBehavior.CauldronBehavior.GetRequiredProfessions();
                break;
            case StructureName.FlailingSpot:
                result = StructureBehavior.FlailingSpotBehavior.GetRequiredProfessions();
                break;
            case StructureName.FishingSpot:
                result = StructureBehavior.FishingSpotBehavior.GetRequiredProfessions();
                break;
            case StructureName.Furnace:
                result = StructureBehavior.FurnaceBehavior.GetRequiredProfessions();
                break;
            case StructureName.Trellis:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.KitchenTable:
                result = StructureBehavior.KitchenTableBehavior.GetRequiredProfessions();
                break;
            case StructureName.Log:
                result = StructureBehavior.LogBehavior.GetRequiredProfessions();
                break;
            case StructureName.Loom:
                result = StructureBehavior.LoomBehavior.GetRequiredProfessions();
                break;
            case StructureName.Mill:
                result = StructureBehavior.MillBehavior.GetRequiredProfessions();
                break;
            case StructureName.Oven:
                result = StructureBehavior.OvenBehavior.GetRequiredProfessions();
                break;
            case StructureName.SpinningWheel:
                result = StructureBehavior.SpinningWheelBehavior.GetRequiredProfessions();
                break;
            case StructureName.TreeSpot:
                result = StructureBehavior.TreeBehavior.GetRequiredProfessions();
                break;
            case StructureName.Well:
                result = StructureBehavior.WellBehavior.GetRequiredProfessions();
                break;
            case StructureName.Whetstone:
                result = StructureBehavior.WhetstoneBehavior.GetRequiredProfessions();
                break;
            case StructureName.WoodBlock:
                result = StructureBehavior.WoodBlockBehavior.GetRequiredProfessions();
                break;
            case StructureName.BookStand:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Desk:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.AlchemyTable:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.JewelcraftingTable:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Beehive:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Churn:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.EnchantTable:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Feeder:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.FishingNet:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.FlowerPot:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Mine:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.PaperDrier:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.PaperSiv:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.PaperMasher:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.Tub:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.RopeWalk:
                result = StructureBehavior.WorkStructureBehavior.GetRequiredProfessions();
                break;
            case StructureName.WorkTable:
                result = StructureBehavior.WorkTableBehavior.GetRequiredProfessions();
                break;
            case StructureName.BarrelStorage:
                result = StructureBehavior.StorageBehavior.GetRequiredProfessions();
                break;
            case StructureName.Chest:
                result = StructureBehavior.StorageBehavior.GetRequiredProfessions();
                break;
            case StructureName.Regal:
                result = StructureBehavior.StorageBehavior.GetRequiredProfessions();
                break;
            case StructureName.CaskStorage:
                result = StructureBehavior.StorageBehavior.GetRequiredProfessions();
                break;
            case StructureName.BagStorage:
                result = StructureBehavior.StorageBehavior.GetRequiredProfessions();
                break;
            case StructureName.WoodStorage:
                result = StructureBehavior.StorageBehavior.GetRequiredProfessions();
                break;
            case StructureName.StoneStorage:
                result = StructureBehavior.StorageBehavior.GetRequiredProfessions();
                break;
            case StructureName.FarmSpot:
                result = StructureBehavior.PlantBehavior.GetRequiredProfessions();
                break;
            case StructureName.WoodenDoor:
                result = StructureBehavior.DoorBehavior.GetRequiredProfessions();
                break;
            case StructureName.HeavyDoor:
                result = StructureBehavior.DoorBehavior.GetRequiredProfessions();
                break;
            case StructureName.IronDoor:
                result = StructureBehavior.DoorBehavior.GetRequiredProfessions();
                break;
            case StructureName.IronBarsDoor:
                result = StructureBehavior.DoorBehavior.GetRequiredProfessions();
                break;
            case StructureName.WoodenGate:
                result = StructureBehavior.DoorBehavior.GetRequiredProfessions();
                break;
            case StructureName.WoodenFenceGate:
                result = StructureBehavior.DoorBehavior.GetRequiredProfessions();
                break;
            case StructureName.IronFenceGate:
                result = StructureBehavior.DoorBehavior.GetRequiredProfessions();
                break;
            default:
                result = null;
                break;
        }
        return result;
    }
    /// <summary>
    /// Lists the grid cells a structure would cover when its pivot is at pos, using the rotation
    /// stored on the shared prefab's Structure component rather than a parameter.
    /// </summary>
    private List<Vector3Int> CreateCollisionMask(Vector3Int pos)
    {
        Structure structurePrefab = BuildManager.instance.structurePrefab.GetComponent<Structure>();
        List<Vector3Int> collisionMask = new List<Vector3Int>();
        // Mill uses a fixed shape: the pivot cell plus a row of three cells two steps away, turned
        // with the rotation. At rotation 0 and pos (10,10) the mask is (10,10), (9,8), (10,8) and
        // (11,8).
        if(this.structureName == StructureName.Mill)
        {
            if(structurePrefab.rotation == 0)
            {
                collisionMask.Add(new Vector3Int(pos.x, pos.y, 0));
                collisionMask.Add(new Vector3Int(pos.x - 1, pos.y - 2, 0));
                collisionMask.Add(new Vector3Int(pos.x, pos.y - 2, 0));
                collisionMask.Add(new Vector3Int(pos.x + 1, pos.y - 2, 0));
            }
            else if (structurePrefab.rotation == 90)
            {
                // At rotation 90 the row of three lies two columns to the right, spanning y-1 to
                // y+1.
                collisionMask.Add(new Vector3Int(pos.x, pos.y, 0));
                collisionMask.Add(new Vector3Int(pos.x + 2, pos.y - 1, 0));
                collisionMask.Add(new Vector3Int(pos.x + 2, pos.y, 0));
                collisionMask.Add(new Vector3Int(pos.x + 2, pos.y + 1, 0));
            }
            else if (structurePrefab.rotation == 180)
            {
                // At rotation 180 the row lies two rows above the pivot.
                collisionMask.Add(new Vector3Int(pos.x, pos.y, 0));
                collisionMask.Add(new Vector3Int(pos.x - 1, pos.y + 2, 0));
                collisionMask.Add(new Vector3Int(pos.x, pos.y + 2, 0));
                collisionMask.Add(new Vector3Int(pos.x + 1, pos.y + 2, 0));
            }
            else if (structurePrefab.rotation == 270)
            {
                // At rotation 270 the row lies two columns to the left; any rotation value other
                // than these four leaves the Mill mask empty.
                collisionMask.Add(new Vector3Int(pos.x, pos.y, 0));
                collisionMask.Add(new Vector3Int(pos.x - 2, pos.y - 1, 0));
                collisionMask.Add(new Vector3Int(pos.x - 2, pos.y, 0));
                collisionMask.Add(new Vector3Int(pos.x - 2, pos.y + 1, 0));
            }
        }
        else
        {
            // For other structures, the rotated rectangle is offset from pos, with the minimum
            // edges inclusive and the maximum edges exclusive.
            Rect cellRectRotated = rotationSettings.GetCellRectToRotation(structurePrefab.rotation, this.size, this.pivot);
            // Sums are cast to int after adding, so fractional rectangle edges are truncated
            // toward zero. For example, with xMin -1, xMax 2, yMin 0, yMax 1 at pos (5,5), the
            // cells are (4,5), (5,5) and (6,5).
            for (int x = (int)(pos.x + cellRectRotated.xMin); x < (int)(pos.x + cellRectRotated.xMax); x++)
            {
                for (int y = (int)(pos.y + cellRectRotated.yMin); y < (int)(pos.y + cellRectRotated.yMax); y++)
                {
                    collisionMask.Add(new Vector3Int(x, y, 0));
                }
            }
        }

        return collisionMask;
    }

    #endregion
}
