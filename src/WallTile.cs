using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Wall tile whose sprite follows the walls around it on its tilemap. Any tile there counts as a
/// wall, so door cells (which hold a dummy wall tile) join the walls beside them.
/// </summary>
[CreateAssetMenu(fileName = "WallTile", menuName = "Tiles/Wall Tile", order = 2)]
public class WallTile : Tile
{
    /// <summary>
    /// Complex: the 47 blob sprites, indexed through Dictionaries.ComplexTileMaskKey. Simple: 16
    /// sprites, indexed by the straight neighbours (bit 0 up, 1 down, 2 left, 3 right). Single:
    /// sprites[0]. Sprites past those counts are extra looks for a fully surrounded wall.
    /// </summary>
    public Sprite[] sprites;
    public WallTileBehavior behavior;
    /// <summary>
    /// When set, a fully surrounded wall takes, per cell, either the usual centre sprite or one of
    /// the extra sprites.
    /// </summary>
    public bool randomCenter;

    public override void GetTileData(Vector3Int location, ITilemap tilemap, ref TileData tileData)
    {
        tileData.color = color;
        tileData.transform = transform;
        tileData.gameObject = gameObject;
        tileData.flags = flags;
        tileData.sprite = SelectSprite(location, tilemap);
    }

    /// <summary>
    /// Refreshes the whole 3x3 block, so the neighbours recompute their masks when this tile
    /// changes.
    /// </summary>
    public override void RefreshTile(Vector3Int location, ITilemap tilemap)
    {
        for (int y = -1; y <= 1; y++)
        {
            for (int x = -1; x <= 1; x++)
            {
                Vector3Int pos = new Vector3Int(location.x + x, location.y + y, location.z);
                if (tilemap.GetTile(pos) != null) tilemap.RefreshTile(pos);
            }
        }
    }

    /// <summary>
    /// Complex reads all eight neighbours through the blob table, Simple the four straight ones;
    /// any tile on the walls tilemap counts.
    /// </summary>
    private Sprite SelectSprite(Vector3Int location, ITilemap tilemap)
    {
        if (behavior == WallTileBehavior.Single)
            return sprites[0];

        int neighbourCount = behavior == WallTileBehavior.Complex ? 8 : 4;
        int mask = Dictionaries.NeighbourMask(location, neighbourCount, p => tilemap.GetTile(p) != null);
        int spriteIndex = behavior == WallTileBehavior.Complex ? Dictionaries.ComplexTileMaskKey[mask] : mask;
        int setSize = behavior == WallTileBehavior.Complex ? 47 : 16;

        // All neighbours set: 255 for Complex, 15 for Simple.
        if (randomCenter && mask == (1 << neighbourCount) - 1 && sprites.Length > setSize)
            spriteIndex = Dictionaries.RandomCenterIndex(location, spriteIndex, setSize, sprites.Length);
        return sprites[spriteIndex];
    }
}
