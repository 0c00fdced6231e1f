/*
 * Keeps one persistent build service that, in Start, loads crop, crop-tile and tree assets from
 * Resources into dictionaries keyed by their enum names and builds the tilemap hierarchy used for
 * construction. It creates a "Structures" container under the world grid, then floor, wall, crop,
 * overlay and zone tilemaps on the "Content" sorting layer with rising sorting orders, plus
 * containers for buildings and zones. The overlay is filled with one tile per map cell and then
 * hidden, as is the zones tilemap. Build requests go to a BuildingFactory on the same object, and
 * position removal tries structures, then walls, then floors. Start reads WorldManager.instance's
 * grid, columns and rows, so that singleton must exist by then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class BuildManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later copies destroy their own GameObject.
    /// </summary>
    public static BuildManager instance = null;

    /// <summary>
    /// Both dictionaries are created empty in Start, so they are null before Start runs.
    /// </summary>
    public Dictionary<int, GameObject> buildingsList;
    public Dictionary<int, GameObject> zonesDB;
    public GameObject zonePrefab;
    public GameObject buildingPrefab;
    public GameObject structurePrefab;

    public Tilemap floorsTilemap;
    public Tilemap zonesTilemap;
	public Tilemap wallsTilemap;
    public Tilemap cropsTilemap;
    public Tilemap overlayTilemap;

    public TileBase overlayTile;

    private Transform structuresTransform;
    public Transform objectsTransform;
    public Transform buildingsTransform;
    public Transform zonesTransform;

    public int roomIdCounter = 0;

    public int buildingWallSupportLimit = 4;

    public Dictionary<CropName, CropAsset> cropsLibrary;
    public Dictionary<CropName, CropTile> cropsTiledLibrary;

    public Dictionary<TreeName, TreeAsset> treesLibrary;

    BuildingFactory buildingFactory;

    void Awake ()
	{
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy (gameObject);

        DontDestroyOnLoad (gameObject);
        DontDestroyOnLoad (instance);
    }
	// Use this for initialization
	void Start() {
        buildingsList = new Dictionary<int, GameObject>();
        zonesDB = new Dictionary<int, GameObject>();

        // LoadAll paths are relative to a Resources folder; if nothing matches, the array is empty
        // and the library stays empty.
        CropAsset [] cropsAssetArray = Resources.LoadAll<CropAsset>("Assets/Build Menu/Crops/");
        CropTile [] cropsTileArray = Resources.LoadAll<CropTile>("Tiles/Crops/");
        TreeAsset[] treesAssetArray = Resources.LoadAll<TreeAsset>("Assets/Build Menu/Trees/");

        cropsLibrary = new Dictionary<CropName, CropAsset>();
        cropsTiledLibrary = new Dictionary<CropName, CropTile>();
        treesLibrary = new Dictionary<TreeName, TreeAsset>();

        // Dictionary.Add throws ArgumentException on a repeated key, so each loaded asset must
        // carry a distinct name; the same holds for the crop tiles and trees below.
        foreach(CropAsset cropAsset in cropsAssetArray)
        {
            cropsLibrary.Add(cropAsset.cropName, cropAsset);
        }

        foreach (CropTile cropTile in cropsTileArray)
        {
            cropsTiledLibrary.Add(cropTile.cropName, cropTile);
        }

        foreach (TreeAsset treeAsset in treesAssetArray)
        {
            treesLibrary.Add(treeAsset.treeName, treeAsset);
        }

        // If no BuildingFactory is on this GameObject this is null, and BuildBuilding then throws
        // NullReferenceException.
        buildingFactory = GetComponent<BuildingFactory>();

        structuresTransform = new GameObject("Structures").transform;
        // A Tilemap needs a Grid in its parent chain to place cells, so every tilemap below is
        // parented under this container on the world grid.
        structuresTransform.parent = WorldManager.instance.worldGrid.transform;

        //tilemaps for different building components
        floorsTilemap = new GameObject("Floors Tilemap").AddComponent<Tilemap>();
        floorsTilemap.gameObject.transform.parent = structuresTransform; 

        TilemapRenderer tilemapFloorRenderer = floorsTilemap.gameObject.AddComponent<TilemapRenderer>();
        tilemapFloorRenderer.sortingLayerName = "Content";
        // Higher sorting orders draw on top: floors 0, walls 1, crops 2, overlay 5, zones 6.
        tilemapFloorRenderer.sortingOrder = 0;

        wallsTilemap = new GameObject("Walls Tilemap").AddComponent<Tilemap>();
        wallsTilemap.gameObject.transform.parent = structuresTransform;

        TilemapRenderer tilemapWallRenderer = wallsTilemap.gameObject.AddComponent<TilemapRenderer>();
        tilemapWallRenderer.sortingLayerName = "Content";
        tilemapWallRenderer.sortingOrder = 1;

        // Left at the scene root rather than under the structures container.
        objectsTransform = new GameObject("Objects").transform;

        cropsTilemap = new GameObject("Crops Tilemap").AddComponent<Tilemap>();
        // Set before the parent is assigned; assigning transform.parent keeps the world position,
        // so the z of -1 holds in world space rather than relative to the grid.
        cropsTilemap.gameObject.transform.localPosition = new Vector3(0, 0, -1);
        cropsTilemap.gameObject.transform.parent = structuresTransform;

        TilemapRenderer tilemapCropsRenderer = cropsTilemap.gameObject.AddComponent<TilemapRenderer>();
        tilemapCropsRenderer.sortingLayerName = "Content";
        tilemapCropsRenderer.sortingOrder = 2;

        overlayTilemap = new GameObject("Overlay Tilemap").AddComponent<Tilemap>();
        overlayTilemap.gameObject.transform.parent = structuresTransform;

        TilemapRenderer tilemapOverlayRenderer = overlayTilemap.gameObject.AddComponent<TilemapRenderer>();
        tilemapOverlayRenderer.sortingLayerName = "Content";
        tilemapOverlayRenderer.sortingOrder = 5;

        zonesTilemap = new GameObject("Zones Tilemap").AddComponent<Tilemap>();
        zonesTilemap.gameObject.transform.parent = structuresTransform;

        TilemapRenderer tilemapZonesRenderer = zonesTilemap.gameObject.AddComponent<TilemapRenderer>();
        tilemapZonesRenderer.sortingLayerName = "Content";
        tilemapZonesRenderer.sortingOrder = 6;
        // Zones stay invisible until something reactivates this GameObject.
        zonesTilemap.gameObject.SetActive(false);

        //These are for sorting game objects withing logical containers
        buildingsTransform = new GameObject("Buidlings").transform;
        buildingsTransform.parent = structuresTransform;

        zonesTransform = new GameObject("Zones").transform;
        zonesTransform.parent = structuresTransform;

        //overlay_initialization
        BoundsInt overlayBounds = new BoundsInt(new Vector3Int(0, 0, 0), new Vector3Int(WorldManager.instance.columns, WorldManager.instance.rows, 1));
        // SetTilesBlock needs one entry per cell in the bounds, e.g. 100 columns by 80 rows gives
        // 8000 tiles.
        TileBase[] overlayTileAarry = new TileBase[WorldManager.instance.columns * WorldManager.instance.rows];

        for (int i = 0; i < overlayTileAarry.Length; i++)
        {
            overlayTileAarry[i] = overlayTile;
        }

        overlayTilemap.SetTilesBlock(overlayBounds, overlayTileAarry);

        // Hidden after being filled, so the tiles are already in place when it is shown.
        overlayTilemap.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns whatever the factory's Build reports.
    /// </summary>
    public bool BuildBuilding(BuildingTiles buildingTiles)
    {
        return buildingFactory.Build(buildingTiles);
    }

    public static void RemoveAtPosLIst(List<Vector3Int> posList)
    {
        // Tries one layer per call: walls are tried only if structure removal returned false, and
        // floors only if wall removal also returned false.
        if(!StructureAsset.RemoveFromList(posList))
            if(!WallAsset.RemoveFromList(posList))
                FloorAsset.RemoveFromList(posList);
    }
}
