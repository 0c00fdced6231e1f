using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Floor tile. A plain one shows its sprite; a dynamic one picks from dynamicSprites by which
/// neighbours on its own tilemap hold this same tile.
/// </summary>
[CreateAssetMenu(fileName = "FloorTile", menuName = "Tiles/Floor Tile", order = 1)]
public class FloorTile : Tile
{
    public bool dynamic;
    /// <summary>
    /// The 47 blob sprites, indexed through Dictionaries.ComplexTileMaskKey. Sprites past the 47
    /// are extra looks for a fully surrounded tile.
    /// </summary>
    public Sprite[] dynamicSprites;
    /// <summary>
    /// When set, a fully surrounded dynamic tile takes, per cell, either the usual centre sprite or
    /// one of the extra sprites.
    /// </summary>
    public bool randomCenter;

    public override void GetTileData(Vector3Int location, ITilemap tilemap, ref TileData tileData)
    {
        tileData.color = color;
        tileData.transform = transform;
        tileData.gameObject = gameObject;
        tileData.flags = flags;
        if (dynamic)
            tileData.sprite = SelectSprite(location, tilemap);
        else
            tileData.sprite = sprite;
    }

    /// <summary>
    /// A dynamic tile refreshes the whole 3x3 block, so the neighbours recompute their masks. A
    /// plain tile refreshes only itself.
    /// </summary>
    public override void RefreshTile(Vector3Int location, ITilemap tilemap)
    {
        if (!dynamic)
        {
            base.RefreshTile(location, tilemap);
            return;
        }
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
    /// Picks the blob sprite by which neighbours hold this same tile.
    /// </summary>
    private Sprite SelectSprite(Vector3Int location, ITilemap tilemap)
    {
        int mask = Dictionaries.NeighbourMask(location, 8, p => tilemap.GetTile(p) == this);
        int spriteIndex = Dictionaries.ComplexTileMaskKey[mask];
        if (randomCenter && mask == 255 && dynamicSprites.Length > 47)
            spriteIndex = Dictionaries.RandomCenterIndex(location, spriteIndex, 47, dynamicSprites.Length);
        return dynamicSprites[spriteIndex];
    }
}
