/*
 * Keeps one scene-persistent world manager that owns the tile grid: a columns-by-rows array of
 * MapData cells, five terrain tilemaps stacked under a shared Grid, and a dictionary of named
 * boolean world states. Awake claims the static instance, creates the Grid and registers every
 * state key as false. Start then allocates the cells as Undefined terrain, builds the tilemaps
 * under a Terrain object and asks the WorldGenerator to set up and generate the world.
 * GenerateDebugTilemap must run after Start, since it reads the cells and the Terrain parent.
 * Static helpers map terrain to a friction of 0 to 4 and test positions against the map edges.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using System.Collections.Generic;

public class WorldManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; the static boundary helpers read columns and rows
    /// through it, so they need that instance to exist.
    /// </summary>
    public static WorldManager instance = null;

    /// <summary>
    /// Indexed as [x, y] with x below columns and y below rows; it stays null until Start runs, so
    /// cell writers such as BuildingFactory.Build need Start to have finished first.
    /// </summary>
    public MapData[,] mapData;

    /// <summary>
    /// Grid width and height in cells; together they fix the size of mapData and of the debug tile
    /// block, so any change must be made before Start runs.
    /// </summary>
    public int columns = 64;
    public int rows = 64;

    public WorldGenerator worldGenerator;

    /// <summary>
    /// These are replaced in Start by newly created tilemaps, so a reference assigned to them
    /// beforehand is overwritten.
    /// </summary>
    public Tilemap clayTilemap;
    public Tilemap sandTilemap;
    public Tilemap waterTilemap;
    public Tilemap grassTilemap;
    public Tilemap forestTilemap;
    /// <summary>
    /// Stays null until GenerateDebugTilemap is called.
    /// </summary>
    public Tilemap debugTilemap;

    /// <summary>
    /// Created in Start as a child of the Grid; every tilemap, the debug one included, is parented
    /// to it.
    /// </summary>
    private Transform terrainTransform;

    public Grid worldGrid;
    /// <summary>
    /// Maps a state name to whether that state holds; Awake fills it, and every key starts as
    /// false.
    /// </summary>
    public Dictionary<string, bool> sharedWorldStates;

    private void Awake()
    {
        // The first instance to wake keeps the static slot; a later one destroys its own game
        // object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // The dictionary and the Grid are made here in Awake so that both exist before Start,
        // which parents the Terrain object to this Grid.
        sharedWorldStates = new Dictionary<string, bool>();
        worldGrid = new GameObject("Grid").AddComponent<Grid>();

        // Items
        sharedWorldStates.Add("hasBeer", false);
        // Dictionary.Add throws on a key that is already present, so each name in these lists has
        // to stay unique.
        sharedWorldStates.Add("hasHealthPotion", false);
        sharedWorldStates.Add("hasMagicPotion", false);
        sharedWorldStates.Add("hasMead", false);
        sharedWorldStates.Add("hasMilk", false);
        sharedWorldStates.Add("hasStaminaPotion", false);
        sharedWorldStates.Add("hasWine", false);
        sharedWorldStates.Add("hasBow", false);
        sharedWorldStates.Add("hasClothes", false);
        sharedWorldStates.Add("hasCrossbow", false);
        sharedWorldStates.Add("hasFineClothes", false);
        sharedWorldStates.Add("hasHeavyLeatherArmor", false);
        sharedWorldStates.Add("hasHelmet", false);
        sharedWorldStates.Add("hasChainMail", false);
        sharedWorldStates.Add("hasJewelery", false);
        sharedWorldStates.Add("hasLeatherArmor", false);
        sharedWorldStates.Add("hasLeatherShield", false);
        sharedWorldStates.Add("hasPlateArmour", false);
        sharedWorldStates.Add("hasSpear", false);
        sharedWorldStates.Add("hasSteelShield", false);
        sharedWorldStates.Add("hasSword", false);
        sharedWorldStates.Add("hasWarhammer", false);
        sharedWorldStates.Add("hasAcorns", false);
        sharedWorldStates.Add("hasApples", false);
        sharedWorldStates.Add("hasBarley", false);
        sharedWorldStates.Add("hasBlueberries", false);
        sharedWorldStates.Add("hasBread", false);
        sharedWorldStates.Add("hasButter", false);
        sharedWorldStates.Add("hasCabbage", false);
        sharedWorldStates.Add("hasCarrot", false);
        sharedWorldStates.Add("hasCorn", false);
        sharedWorldStates.Add("hasEgg", false);
        sharedWorldStates.Add("hasExcellentMeal", false);
        sharedWorldStates.Add("hasFish", false);
        sharedWorldStates.Add("hasFlour", false);
        sharedWorldStates.Add("hasGoodMeal", false);
        sharedWorldStates.Add("hasGrain", false);
        sharedWorldStates.Add("hasGrapes", false);
        sharedWorldStates.Add("hasHoney", false);
        sharedWorldStates.Add("hasHops", false);
        sharedWorldStates.Add("hasCheese", false);
        sharedWorldStates.Add("hasMeal", false);
        sharedWorldStates.Add("hasMeat", false);
        sharedWorldStates.Add("hasMelon", false);
        sharedWorldStates.Add("hasMushrooms", false);
        sharedWorldStates.Add("hasOat", false);
        sharedWorldStates.Add("hasParsnip", false);
        sharedWorldStates.Add("hasPears", false);
        sharedWorldStates.Add("hasPotato", false);
        sharedWorldStates.Add("hasRice", false);
        sharedWorldStates.Add("hasRiceStraw", false);
        sharedWorldStates.Add("hasRye", false);
        sharedWorldStates.Add("hasSausage", false);
        sharedWorldStates.Add("hasWheat", false);
        sharedWorldStates.Add("hasArt", false);
        sharedWorldStates.Add("hasBook", false);
        sharedWorldStates.Add("hasBrick", false);
        sharedWorldStates.Add("hasBronzeIngot", false);
        sharedWorldStates.Add("hasBronzeOre", false);
        sharedWorldStates.Add("hasBronzeStatue", false);
        sharedWorldStates.Add("hasClay", false);
        sharedWorldStates.Add("hasCoal", false);
        sharedWorldStates.Add("hasCure", false);
        sharedWorldStates.Add("hasGlass", false);
        sharedWorldStates.Add("hasGoldCoins", false);
        sharedWorldStates.Add("hasGoldIngot", false);
        sharedWorldStates.Add("hasGoldOre", false);
        sharedWorldStates.Add("hasGoldStatue", false);
        sharedWorldStates.Add("hasHerbs", false);
        sharedWorldStates.Add("hasHide", false);
        sharedWorldStates.Add("hasHorseSaddle", false);
        sharedWorldStates.Add("hasHorseshoe", false);
        sharedWorldStates.Add("hasIronOre", false);
        sharedWorldStates.Add("hasLeather", false);
        sharedWorldStates.Add("hasLimestoneTile", false);
        sharedWorldStates.Add("hasLimestone", false);
        sharedWorldStates.Add("hasLimestoneBlock", false);
        sharedWorldStates.Add("hasPaper", false);
        sharedWorldStates.Add("hasRag", false);
        sharedWorldStates.Add("hasRawStone", false);
        sharedWorldStates.Add("hasSand", false);
        sharedWorldStates.Add("hasScroll", false);
        sharedWorldStates.Add("hasSilk", false);
        sharedWorldStates.Add("hasSilverIngot", false);
        sharedWorldStates.Add("hasSilverOre", false);
        sharedWorldStates.Add("hasSilverStatue", false);
        sharedWorldStates.Add("hasSteelIngot", false);
        sharedWorldStates.Add("hasSteelPlate", false);
        sharedWorldStates.Add("hasSteelRod", false);
        sharedWorldStates.Add("hasStoneBlock", false);
        sharedWorldStates.Add("hasStoneStatue", false);
        sharedWorldStates.Add("hasStoneTile", false);
        sharedWorldStates.Add("hasStraw", false);
        sharedWorldStates.Add("hasWood", false);
        sharedWorldStates.Add("hasWoodPlank", false);
        sharedWorldStates.Add("hasWoodRod", false);
        sharedWorldStates.Add("hasWool", false);
        sharedWorldStates.Add("hasYarn", false);

        // Tools
        sharedWorldStates.Add("hasAxe", false);
        sharedWorldStates.Add("hasFlail", false);
        sharedWorldStates.Add("hasHammer", false);
        sharedWorldStates.Add("hasKnife", false);
        sharedWorldStates.Add("hasPickaxe", false);
        sharedWorldStates.Add("hasRake", false);
        sharedWorldStates.Add("hasRope", false);
        sharedWorldStates.Add("hasScythe", false);
        sharedWorldStates.Add("hasShovel", false);
        sharedWorldStates.Add("hasSaw", false);

        // Keeps this object across scene loads, so the instance and its world states outlive the
        // scene that created them.
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(instance);
    }

    private void Start()
    {
        // Every cell is created and marked Undefined before any tilemap exists; with the default
        // 64 by 64 size that is 4096 cells, all starting as Undefined.
        mapData = new MapData[columns, rows];
        for (int iX = 0; iX < columns; iX++)
        {
            for (int iY = 0; iY < rows; iY++)
            {
                mapData[iX, iY] = new MapData();
                mapData[iX, iY].terrainType = TerrainTypeName.Undefined;
            }
        }

        terrainTransform = new GameObject("Terrain").transform;
        // Uses instance.worldGrid, the Grid created in Awake, as the root for all terrain objects.
        terrainTransform.parent = instance.worldGrid.transform;

        // Each terrain tilemap gets its own renderer on the Terrain sorting layer; the rising
        // sortingOrder draws clay at 0 beneath sand, water and grass, with forest on top at 4.
        clayTilemap = new GameObject("Clay Tilemap").AddComponent<Tilemap>();
        clayTilemap.gameObject.transform.parent = terrainTransform;
        TilemapRenderer terrainRenderer = clayTilemap.gameObject.AddComponent<TilemapRenderer>();
        terrainRenderer.sortingLayerName = "Terrain";
        terrainRenderer.sortingOrder = 0;

        sandTilemap = new GameObject("Sand Tilemap").AddComponent<Tilemap>();
        sandTilemap.gameObject.transform.parent = terrainTransform;
        terrainRenderer = sandTilemap.gameObject.AddComponent<TilemapRenderer>();
        terrainRenderer.sortingLayerName = "Terrain";
        terrainRenderer.sortingOrder = 1;

        waterTilemap = new GameObject("Water Tilemap").AddComponent<Tilemap>();
        waterTilemap.gameObject.transform.parent = terrainTransform;
        terrainRenderer = waterTilemap.gameObject.AddComponent<TilemapRenderer>();
        terrainRenderer.sortingLayerName = "Terrain";
        terrainRenderer.sortingOrder = 2;

        grassTilemap = new GameObject("Grass Tilemap").AddComponent<Tilemap>();
        grassTilemap.gameObject.transform.parent = terrainTransform;
        terrainRenderer = grassTilemap.gameObject.AddComponent<TilemapRenderer>();
        terrainRenderer.sortingLayerName = "Terrain";
        terrainRenderer.sortingOrder = 3;

        forestTilemap = new GameObject("Forest Tilemap").AddComponent<Tilemap>();
        forestTilemap.gameObject.transform.parent = terrainTransform;
        terrainRenderer = forestTilemap.gameObject.AddComponent<TilemapRenderer>();
        terrainRenderer.sortingLayerName = "Terrain";
        terrainRenderer.sortingOrder = 4;

        // Runs last, after the cells and all five tilemaps exist, with Setup called before
        // GenerateWorld.
        worldGenerator.Setup();
        worldGenerator.GenerateWorld();
    }

    public void GenerateDebugTilemap()
    {
        // Debug tiles draw on the UI sorting layer rather than Terrain, and are parented to the
        // same Terrain object, so Start must already have run.
        debugTilemap = new GameObject("Debug Tilemap").AddComponent<Tilemap>();
        debugTilemap.gameObject.transform.parent = terrainTransform;
        TilemapRenderer terrainRenderer = debugTilemap.gameObject.AddComponent<TilemapRenderer>();
        terrainRenderer.sortingLayerName = "UI";
        terrainRenderer.sortingOrder = 5;

        // Position a BoundsInt over the part of the Tilemap to update
        BoundsInt bounds = new BoundsInt(0, 0, 0, columns, rows, 1);

        // Build a Tile array the same size as the BoundsInt
        TileBase[] allTiles = new TileBase[columns * rows];

        // Load one debug tile per friction level
        Tile[] frictionTiles = new Tile[5];
        // A cell's friction is used directly as the index into this array, so it must lie in 0 to
        // 4, the range GetTerrainTypeFriction returns.
        frictionTiles[0] = Resources.Load<Tile>("Tiles/Debug/Friction_0");
        frictionTiles[1] = Resources.Load<Tile>("Tiles/Debug/Friction_1");
        frictionTiles[2] = Resources.Load<Tile>("Tiles/Debug/Friction_2");
        frictionTiles[3] = Resources.Load<Tile>("Tiles/Debug/Friction_3");
        frictionTiles[4] = Resources.Load<Tile>("Tiles/Debug/Friction_4");

        // Loop through tile positions
        for (int iX = 0; iX < columns; iX++)
        {
            // Together the two loops visit every cell, so all columns * rows slots of allTiles are
            // filled before SetTilesBlock writes them.
            for (int iY = 0; iY < rows; iY++)
            {
                // The flat index runs x-fastest to match the SetTilesBlock order. For example,
                // with 64 columns, cell (3, 2) maps to 3 + 2 * 64 = 131.
                // Set the Tile
                allTiles[iX + iY * columns] = frictionTiles[mapData[iX, iY].friction];
            }
        }

        // Update the Tilemap using the BoundsInt and the tile array
        debugTilemap.SetTilesBlock(bounds, allTiles);
    }

    /// <summary>
    /// Maps terrain to a friction value from 0 to 4: water, mountain and any unlisted type such as
    /// Undefined give 0, clay 2, grass 3, and forest, snow and sand 4.
    /// </summary>
    public static byte GetTerrainTypeFriction(TerrainTypeName terrain)
    {
        switch (terrain)
        {
            case TerrainTypeName.Water:
                return 0;

            case TerrainTypeName.Mountain:
                return 0;

            case TerrainTypeName.Clay:
                return 2;

            case TerrainTypeName.Grass:
                return 3;

            case TerrainTypeName.Forest:
                return 4;

            case TerrainTypeName.Snow:
                return 4;

            case TerrainTypeName.Sand:
                return 4;

            default:
                return 0;
        }
    }

    public static bool IsWithinMapBoundaries(Vector3Int pos)
    {
        // Strict comparisons leave out the outer ring of cells: with 64 columns and rows, x and y
        // must lie in 1 to 62, so (0, 5) and (63, 5) are both rejected.
        if (pos.x > 0 && pos.y > 0 && pos.x < instance.columns - 1 && pos.y < instance.rows - 1)
            return true;
        else
            return false;
    }

    public static bool IsWithinExpandedMapBoundaries(Vector3Int pos)
    {
        // Accepts every cell of mapData, the edge ring included: with 64 columns and rows, x and y
        // may run from 0 to 63, so (0, 5) passes here but fails IsWithinMapBoundaries; z is not
        // checked.
        if (pos.x >=0 && pos.y >= 0 && pos.x < instance.columns && pos.y < instance.rows)
            return true;
        else
            return false;
    }

}
