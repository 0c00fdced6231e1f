using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Menu-created asset that WorldManager holds and runs once its map cells and terrain tilemaps
/// exist. It lays out the terrain of the chosen map type, draws it, and walls in the mountains.
/// </summary>
[CreateAssetMenu(fileName = "World Generator", menuName = "World Generator", order = 2)]
public class WorldGenerator : ScriptableObject
{
    /// <summary>
    /// Set by Setup, so the static Terraform can draw with this asset's tiles.
    /// </summary>
    private static WorldGenerator instance = null;

    // TERRAIN TILES
    // Clay is the ground drawn under every cell; the others go on their own tilemap above it.
    public TileBase clayTile;
    public TileBase sandTile;
    public TileBase waterTile;
    public TileBase grassTile;
    public TileBase forestTile;

    // MOUNTAINS
    public WallAsset mountainWall;

    private MapTypeName mapType;
    private int columns;
    private int rows;
    private MapData[,] mapData;

    /// <summary>
    /// Reads the map type the menu chose and the map size. WorldManager.mapData must exist.
    /// </summary>
    public void Setup()
    {
        instance = this;
        mapType = GameManager.instance.config.mapType;
        columns = WorldManager.instance.columns;
        rows = WorldManager.instance.rows;
        mapData = WorldManager.instance.mapData;
    }

    /// <summary>
    /// Everything starts as grass; the map type then lays its blobs over it in order, so later
    /// terrain covers earlier. Land beside water becomes a sand shore, and the outer ring of cells
    /// is mountain, the map border. Finally each cell gets its friction and tiles, and mountain
    /// cells a MountainWall on the walls tilemap.
    /// </summary>
    public void GenerateWorld()
    {
        for (int iX = 0; iX < columns; iX++)
        {
            for (int iY = 0; iY < rows; iY++)
            {
                mapData[iX, iY].terrainType = TerrainTypeName.Grass;
            }
        }

        switch (mapType)
        {
            case MapTypeName.Lake:
                PaintRandomBlobs(TerrainTypeName.Clay, 3, 3, 3);
                PaintRandomBlobs(TerrainTypeName.Forest, 4, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Mountain, 2, 3, 3);
                PaintBlob(TerrainTypeName.Water, columns / 2, rows / 2, 8, 6);
                break;

            case MapTypeName.Forest:
                PaintRandomBlobs(TerrainTypeName.Forest, 10, 6, 6);
                PaintRandomBlobs(TerrainTypeName.Mountain, 2, 3, 3);
                PaintRandomBlobs(TerrainTypeName.Water, 1, 4, 3);
                break;

            case MapTypeName.Mountains:
                PaintRandomBlobs(TerrainTypeName.Clay, 4, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Forest, 3, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Mountain, 6, 5, 6);
                PaintRandomBlobs(TerrainTypeName.Water, 1, 3, 3);
                break;

            case MapTypeName.Fields:
                PaintRandomBlobs(TerrainTypeName.Clay, 4, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Forest, 3, 3, 3);
                PaintRandomBlobs(TerrainTypeName.Mountain, 1, 3, 2);
                PaintRandomBlobs(TerrainTypeName.Water, 1, 3, 2);
                break;

            case MapTypeName.Hills:
                PaintRandomBlobs(TerrainTypeName.Clay, 6, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Forest, 4, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Mountain, 4, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Water, 1, 3, 3);
                break;

            case MapTypeName.Swamp:
                PaintRandomBlobs(TerrainTypeName.Clay, 4, 3, 3);
                PaintRandomBlobs(TerrainTypeName.Forest, 8, 3, 3);
                PaintRandomBlobs(TerrainTypeName.Mountain, 1, 3, 2);
                PaintRandomBlobs(TerrainTypeName.Water, 12, 3, 3);
                break;

            case MapTypeName.Sea:
                PaintRandomBlobs(TerrainTypeName.Forest, 3, 4, 4);
                PaintRandomBlobs(TerrainTypeName.Mountain, 2, 3, 3);
                PaintSea();
                break;
        }

        PaintShores();

        // The outer ring is mountain, so nothing walks or builds off the map.
        for (int iX = 0; iX < columns; iX++)
        {
            mapData[iX, 0].terrainType = TerrainTypeName.Mountain;
            mapData[iX, rows - 1].terrainType = TerrainTypeName.Mountain;
        }
        for (int iY = 0; iY < rows; iY++)
        {
            mapData[0, iY].terrainType = TerrainTypeName.Mountain;
            mapData[columns - 1, iY].terrainType = TerrainTypeName.Mountain;
        }

        for (int iX = 0; iX < columns; iX++)
        {
            for (int iY = 0; iY < rows; iY++)
            {
                Vector3Int pos = new Vector3Int(iX, iY, 0);
                TerrainTypeName terrainType = mapData[iX, iY].terrainType;
                mapData[iX, iY].friction = WorldManager.GetTerrainTypeFriction(terrainType);
                DrawTerrain(terrainType, pos);
                if (terrainType == TerrainTypeName.Mountain)
                    mountainWall.CreateInstanceOf(pos);
            }
        }
    }

    /// <summary>
    /// Turns one cell into the given terrain: its type, its friction and its terrain tiles. Walls
    /// on the cell are the caller's (ACMineMountain removes the mountain wall itself).
    /// </summary>
    public static void Terraform(TerrainTypeName terrainType, Vector3Int pos)
    {
        WorldManager.instance.mapData[pos.x, pos.y].terrainType = terrainType;
        WorldManager.instance.mapData[pos.x, pos.y].friction = WorldManager.GetTerrainTypeFriction(terrainType);
        instance.DrawTerrain(terrainType, pos);
    }

    /// <summary>
    /// Clay goes under every cell. Sand, water, grass and forest each go on their own tilemap and
    /// are cleared from the others. Mountain, snow and clay show the clay ground alone.
    /// </summary>
    private void DrawTerrain(TerrainTypeName terrainType, Vector3Int pos)
    {
        WorldManager.instance.clayTilemap.SetTile(pos, clayTile);
        WorldManager.instance.sandTilemap.SetTile(pos, terrainType == TerrainTypeName.Sand ? sandTile : null);
        WorldManager.instance.waterTilemap.SetTile(pos, terrainType == TerrainTypeName.Water ? waterTile : null);
        WorldManager.instance.grassTilemap.SetTile(pos, terrainType == TerrainTypeName.Grass ? grassTile : null);
        WorldManager.instance.forestTilemap.SetTile(pos, terrainType == TerrainTypeName.Forest ? forestTile : null);
    }

    /// <summary>
    /// Lays count blobs at random centres anywhere on the map.
    /// </summary>
    private void PaintRandomBlobs(TerrainTypeName terrainType, int count, int radius, int steps)
    {
        for (int i = 0; i < count; i++)
        {
            PaintBlob(terrainType, Random.Range(0, columns), Random.Range(0, rows), radius, steps);
        }
    }

    /// <summary>
    /// A blob is a short random walk of discs: each step paints a disc of radius/2 to radius
    /// around the centre, then moves the centre up to radius cells on each axis.
    /// </summary>
    private void PaintBlob(TerrainTypeName terrainType, int centerX, int centerY, int radius, int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            PaintDisc(terrainType, centerX, centerY, Random.Range(radius / 2, radius + 1));
            centerX += Random.Range(-radius, radius + 1);
            centerY += Random.Range(-radius, radius + 1);
        }
    }

    /// <summary>
    /// Paints the cells within radius of the centre. Each cell's reach is shifted by up to radius
    /// squared units, so the edge comes out ragged rather than round. Cells off the map are skipped.
    /// </summary>
    private void PaintDisc(TerrainTypeName terrainType, int centerX, int centerY, int radius)
    {
        for (int x = -radius; x <= radius; x++)
        {
            for (int y = -radius; y <= radius; y++)
            {
                Vector3Int pos = new Vector3Int(centerX + x, centerY + y, 0);
                if (!WorldManager.IsWithinExpandedMapBoundaries(pos))
                    continue;
                if (x * x + y * y <= radius * radius + Random.Range(-radius, radius + 1))
                    mapData[pos.x, pos.y].terrainType = terrainType;
            }
        }
    }

    /// <summary>
    /// Floods one random side of the map. The sea's depth from that edge wanders by at most one
    /// cell from one row to the next and stays between 8 and 18 cells.
    /// </summary>
    private void PaintSea()
    {
        DirectionName side = (DirectionName)Random.Range(0, 4);
        int length = (side == DirectionName.Up || side == DirectionName.Down) ? columns : rows;
        int depth = Random.Range(10, 15);
        for (int i = 0; i < length; i++)
        {
            depth = Mathf.Clamp(depth + Random.Range(-1, 2), 8, 18);
            for (int d = 0; d < depth; d++)
            {
                switch (side)
                {
                    case DirectionName.Up:
                        mapData[i, rows - 1 - d].terrainType = TerrainTypeName.Water;
                        break;
                    case DirectionName.Down:
                        mapData[i, d].terrainType = TerrainTypeName.Water;
                        break;
                    case DirectionName.Left:
                        mapData[d, i].terrainType = TerrainTypeName.Water;
                        break;
                    case DirectionName.Right:
                        mapData[columns - 1 - d, i].terrainType = TerrainTypeName.Water;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Every land cell other than mountain with water in any of its eight neighbours becomes sand.
    /// </summary>
    private void PaintShores()
    {
        for (int iX = 0; iX < columns; iX++)
        {
            for (int iY = 0; iY < rows; iY++)
            {
                TerrainTypeName terrainType = mapData[iX, iY].terrainType;
                if (terrainType == TerrainTypeName.Water || terrainType == TerrainTypeName.Mountain)
                    continue;
                for (int i = 0; i < 8; i++)
                {
                    Vector3Int pos = new Vector3Int(iX + Dictionaries.directions[i, 0], iY + Dictionaries.directions[i, 1], 0);
                    if (WorldManager.IsWithinExpandedMapBoundaries(pos) && mapData[pos.x, pos.y].terrainType == TerrainTypeName.Water)
                        mapData[iX, iY].terrainType = TerrainTypeName.Sand;
                }
            }
        }
    }
}
