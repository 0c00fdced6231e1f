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
    /// Builds the neighbour mask the same way as CropTile: bit i is set when the cell in
    /// Dictionaries.directions[i] holds a tile. Complex reads all eight bits, Simple the first four.
    /// </summary>
    private Sprite SelectSprite(Vector3Int location, ITilemap tilemap)
    {
        if (behavior == WallTileBehavior.Single)
            return sprites[0];

        int neighbourCount = behavior == WallTileBehavior.Complex ? 8 : 4;
        System.Collections.BitArray bitArray = new System.Collections.BitArray(new bool[8]);
        for (int i = 0; i < neighbourCount; i++)
        {
            Vector3Int tilePos = new Vector3Int(location.x + Dictionaries.directions[i, 0], location.y + Dictionaries.directions[i, 1], location.z);
            if (tilemap.GetTile(tilePos) != null) bitArray[i] = true;
        }
        int[] value = new int[1];
        bitArray.CopyTo(value, 0);

        int spriteIndex;
        int setSize;
        if (behavior == WallTileBehavior.Complex)
        {
            // Masks missing from the table fall back to sprite 0.
            Dictionaries.ComplexTileMaskKey.TryGetValue(value[0], out spriteIndex);
            setSize = 47;
        }
        else
        {
            spriteIndex = value[0];
            setSize = 16;
        }

        // All neighbours set: 255 for Complex, 15 for Simple.
        bool isCenter = value[0] == (1 << neighbourCount) - 1;
        if (randomCenter && isCenter && sprites.Length > setSize)
        {
            // The pick depends only on the cell, so a refresh keeps the same look.
            int choices = sprites.Length - setSize + 1;
            int hash = (location.x * 73856093) ^ (location.y * 19349663);
            int pick = ((hash % choices) + choices) % choices;
            if (pick > 0)
                spriteIndex = setSize + pick - 1;
        }
        return sprites[spriteIndex];
    }
}
