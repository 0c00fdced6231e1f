using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static lookup tables for grid neighbours and blob tile sets.
/// </summary>
public static class Dictionaries
{
    /// <summary>
    /// Offsets (x, y) of the eight neighbours in DirectionName order: Up, Down, Left, Right, then
    /// Topleft, Topright, Bottomleft, Bottomright. Rows 0 to 3 are the straight neighbours.
    /// </summary>
    public static int[,] directions = new int[8, 2]
    {
        { 0, 1 },
        { 0, -1 },
        { -1, 0 },
        { 1, 0 },
        { -1, 1 },
        { 1, 1 },
        { -1, -1 },
        { 1, -1 }
    };

    /// <summary>
    /// Maps every 8-bit neighbour mask (bit i set when the neighbour in directions row i matches)
    /// to the index of its sprite in a 47-sprite blob tile set. A corner bit counts only when both
    /// straight neighbours beside it are set, which leaves 47 distinct shapes. Index n is the n-th
    /// of those shapes in ascending mask order: 0 is the lone tile, 46 the fully surrounded one.
    /// </summary>
    public static Dictionary<int, int> ComplexTileMaskKey;

    static Dictionaries()
    {
        ComplexTileMaskKey = new Dictionary<int, int>();

        Dictionary<int, int> shapeIndex = new Dictionary<int, int>();
        for (int mask = 0; mask < 256; mask++)
        {
            if (ReduceMask(mask) == mask)
                shapeIndex.Add(mask, shapeIndex.Count);
        }

        for (int mask = 0; mask < 256; mask++)
        {
            ComplexTileMaskKey.Add(mask, shapeIndex[ReduceMask(mask)]);
        }
    }

    /// <summary>
    /// Clears each corner bit whose two straight neighbours are not both set.
    /// </summary>
    private static int ReduceMask(int mask)
    {
        bool up = (mask & (1 << (int)DirectionName.Up)) != 0;
        bool down = (mask & (1 << (int)DirectionName.Down)) != 0;
        bool left = (mask & (1 << (int)DirectionName.Left)) != 0;
        bool right = (mask & (1 << (int)DirectionName.Right)) != 0;

        if (!(up && left))
            mask &= ~(1 << (int)DirectionName.Topleft);
        if (!(up && right))
            mask &= ~(1 << (int)DirectionName.Topright);
        if (!(down && left))
            mask &= ~(1 << (int)DirectionName.Bottomleft);
        if (!(down && right))
            mask &= ~(1 << (int)DirectionName.Bottomright);

        return mask;
    }

    /// <summary>
    /// The neighbour mask of a cell, as CropTile builds it: bit i is set when the cell in
    /// directions[i] matches; only the first count directions are read.
    /// </summary>
    public static int NeighbourMask(Vector3Int location, int count, System.Predicate<Vector3Int> matches)
    {
        int mask = 0;
        for (int i = 0; i < count; i++)
        {
            if (matches(new Vector3Int(location.x + directions[i, 0], location.y + directions[i, 1], location.z)))
                mask |= 1 << i;
        }
        return mask;
    }

    /// <summary>
    /// For a fully surrounded cell of a tile set with sprites past its setSize: either the usual
    /// centre index or one of the extra sprites. The pick depends only on the cell, so a refresh
    /// keeps the same look.
    /// </summary>
    public static int RandomCenterIndex(Vector3Int location, int centerIndex, int setSize, int spriteCount)
    {
        int choices = spriteCount - setSize + 1;
        int hash = (location.x * 73856093) ^ (location.y * 19349663);
        int pick = ((hash % choices) + choices) % choices;
        return pick > 0 ? setSize + pick - 1 : centerIndex;
    }
}
