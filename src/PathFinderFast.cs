using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* path search over WorldManager.mapData in eight directions. A cell with friction 0 (water,
/// mountain, wall, blocking structure) cannot be entered, and a diagonal step needs both straight
/// cells beside it free, so no corner is cut. FindPath runs as a coroutine and keeps its result;
/// TryToGetPath hands each found path out once.
/// </summary>
public class PathFinderFast
{
    /// <summary>
    /// One step of a path: the cell to walk to.
    /// </summary>
    public class PathFinderNode
    {
        public Vector3Int location;

        public PathFinderNode(Vector3Int location)
        {
            this.location = location;
        }
    }

    /// <summary>
    /// Open-list entry, lowest F first. A cell can be pushed again with a lower F; the older
    /// entry is skipped once the cell is closed.
    /// </summary>
    private class OpenEntry : System.IComparable<OpenEntry>
    {
        public int cell;
        public float F;

        public OpenEntry(int cell, float F)
        {
            this.cell = cell;
            this.F = F;
        }

        public int CompareTo(OpenEntry b)
        {
            if (this.F > b.F)
                return 1;
            else if (this.F < b.F)
                return -1;
            return 0;
        }
    }

    private const float STRAIGHT_COST = 1f;
    private const float DIAGONAL_COST = 1.4142136f;
    /// <summary>
    /// Cells expanded before the search waits for the next frame. A 64x64 map takes at most five
    /// frames, well inside NPC_GLOBALS.FIND_PATH_FAIL_WAIT_TIME.
    /// </summary>
    private const int CELLS_PER_FRAME = 1000;

    private Dictionary<(Vector3Int, Vector3Int), List<PathFinderNode>> foundPaths = new Dictionary<(Vector3Int, Vector3Int), List<PathFinderNode>>();

    /// <summary>
    /// Returns the path from a finished FindPath for these cells and forgets it, so the caller owns
    /// the list and a later request searches again on the world as it is then. Returns null while
    /// no path is ready, including when the search found none.
    /// </summary>
    public List<PathFinderNode> TryToGetPath(Vector3Int from, Vector3Int to)
    {
        List<PathFinderNode> path;
        if (!foundPaths.TryGetValue((from, to), out path))
            return null;

        foundPaths.Remove((from, to));
        return path;
    }

    /// <summary>
    /// Searches from from to to and keeps the path: the cells to walk, without from, ending at to.
    /// An older path for the same cells that nobody took is dropped first, as the world may have
    /// changed since; when to cannot be reached nothing is kept.
    /// </summary>
    public IEnumerator FindPath(Vector3Int from, Vector3Int to)
    {
        foundPaths.Remove((from, to));
        MapData[,] mapData = WorldManager.instance.mapData;
        int columns = WorldManager.instance.columns;
        int rows = WorldManager.instance.rows;

        float[] G = new float[columns * rows];
        int[] parent = new int[columns * rows];
        bool[] closed = new bool[columns * rows];
        for (int i = 0; i < G.Length; i++)
        {
            G[i] = float.MaxValue;
        }

        int start = from.x + from.y * columns;
        int goal = to.x + to.y * columns;
        G[start] = 0;
        parent[start] = -1;

        PriorityQueue<OpenEntry> open = new PriorityQueue<OpenEntry>();
        open.Push(new OpenEntry(start, Heuristic(from.x, from.y, to)));

        int expanded = 0;
        while (open.Count > 0)
        {
            OpenEntry current = open.Pop();
            if (closed[current.cell])
                continue;
            closed[current.cell] = true;

            if (current.cell == goal)
            {
                foundPaths[(from, to)] = BuildPath(parent, goal, columns);
                yield break;
            }

            int x = current.cell % columns;
            int y = current.cell / columns;
            for (int i = 0; i < 8; i++)
            {
                int nx = x + Dictionaries.directions[i, 0];
                int ny = y + Dictionaries.directions[i, 1];
                if (nx < 0 || ny < 0 || nx >= columns || ny >= rows)
                    continue;
                if (mapData[nx, ny].friction == 0)
                    continue;
                // Rows 4 to 7 are the diagonals.
                if (i >= 4 && (mapData[nx, y].friction == 0 || mapData[x, ny].friction == 0))
                    continue;

                int next = nx + ny * columns;
                if (closed[next])
                    continue;

                float newG = G[current.cell] + (i < 4 ? STRAIGHT_COST : DIAGONAL_COST);
                if (newG < G[next])
                {
                    G[next] = newG;
                    parent[next] = current.cell;
                    open.Push(new OpenEntry(next, newG + Heuristic(nx, ny, to)));
                }
            }

            expanded++;
            if (expanded % CELLS_PER_FRAME == 0)
                yield return null;
        }
    }

    /// <summary>
    /// Octile distance: the exact cost of the shortest route on an empty map.
    /// </summary>
    private float Heuristic(int x, int y, Vector3Int to)
    {
        int dx = to.x > x ? to.x - x : x - to.x;
        int dy = to.y > y ? to.y - y : y - to.y;
        int diagonal = dx < dy ? dx : dy;
        return STRAIGHT_COST * (dx + dy) + (DIAGONAL_COST - 2 * STRAIGHT_COST) * diagonal;
    }

    private List<PathFinderNode> BuildPath(int[] parent, int goal, int columns)
    {
        List<PathFinderNode> path = new List<PathFinderNode>();
        for (int cell = goal; parent[cell] != -1; cell = parent[cell])
        {
            path.Add(new PathFinderNode(new Vector3Int(cell % columns, cell / columns, 0)));
        }
        path.Reverse();
        return path;
    }
}
