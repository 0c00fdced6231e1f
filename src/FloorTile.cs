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
    /// Builds the same 8-bit neighbour mask as CropTile, bit i set when the cell in
    /// Dictionaries.directions[i] holds this tile. Masks missing from ComplexTileMaskKey fall back
    /// to sprite 0.
    /// </summary>
    private Sprite SelectSprite(Vector3Int location, ITilemap tilemap)
    {
        System.Collections.BitArray bitArray = new System.Collections.BitArray(new bool[8]);
        for (int i = 0; i < 8; i++)
        {
            Vector3Int tilePos = new Vector3Int(location.x + Dictionaries.directions[i, 0], location.y + Dictionaries.directions[i, 1], location.z);
            if (tilemap.GetTile(tilePos) == this) bitArray[i] = true;
        }
        int[] value = new int[1];
        bitArray.CopyTo(value, 0);
        Dictionaries.ComplexTileMaskKey.TryGetValue(value[0], out int spriteIndex);

        if (randomCenter && value[0] == 255 && dynamicSprites.Length > 47)
        {
            // The pick depends only on the cell, so a refresh keeps the same look.
            int choices = dynamicSprites.Length - 47 + 1;
            int hash = (location.x * 73856093) ^ (location.y * 19349663);
            int pick = ((hash % choices) + choices) % choices;
            if (pick > 0)
                spriteIndex = 47 + pick - 1;
        }
        return dynamicSprites[spriteIndex];
    }
}
