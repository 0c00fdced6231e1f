// A stand-in for the Unity engine: Grid, Tilemap and tiles. Setting or refreshing a cell calls
// the tile's RefreshTile and GetTileData as the engine does; the resulting sprite, colour and flags
// are kept per cell, and TileData.gameObject is instantiated at the cell.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Grid and tilemap classes that keep one tile per cell in a dictionary. Setting a tile runs
    /// its RefreshTile, which queues cells through MarkDirty, and FlushDirty then recomputes each
    /// queued cell's sprite, colour and flags from GetTileData.
    /// </summary>
    [Serializable]
    public struct Matrix4x4
    {
        /// <summary>
        /// Every field is zero in this stub, unlike Unity, whose identity matrix has ones on the
        /// diagonal.
        /// </summary>
        public static Matrix4x4 identity { get { return new Matrix4x4(); } }
    }

    /// <summary>A grid of 1-unit cells from the origin.</summary>
    public class Grid : Behaviour
    {
        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            // Cells are always one unit from the world origin in this stub, unlike Unity, which
            // applies the grid's cellSize and transform.
            return new Vector3Int((int)Math.Floor(worldPosition.x), (int)Math.Floor(worldPosition.y), 0);
        }

        public Vector3 CellToWorld(Vector3Int cellPosition)
        {
            return new Vector3(cellPosition.x, cellPosition.y, cellPosition.z);
        }

        public Vector3 GetCellCenterLocal(Vector3Int cellPosition)
        {
            return new Vector3(cellPosition.x + 0.5f, cellPosition.y + 0.5f, cellPosition.z);
        }
    }
}

namespace UnityEngine.Tilemaps
{
    [Flags]
    public enum TileFlags
    {
        None = 0,
        LockColor = 1
    }

    public struct TileData
    {
        public Sprite sprite;
        public Color color;
        public Matrix4x4 transform;
        public GameObject gameObject;
        public TileFlags flags;
    }

    public abstract class TileBase : ScriptableObject
    {
        /// <summary>By default only the tile's own cell is refreshed.</summary>
        public virtual void RefreshTile(Vector3Int position, ITilemap tilemap)
        {
            tilemap.RefreshTile(position);
        }

        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
        }
    }

    public class Tile : TileBase
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Matrix4x4 transform = Matrix4x4.identity;
        public GameObject gameObject;
        public TileFlags flags = TileFlags.LockColor;

        public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
            tileData.sprite = sprite;
            tileData.color = color;
            tileData.transform = transform;
            tileData.gameObject = gameObject;
            tileData.flags = flags;
        }
    }

    /// <summary>The view of a tilemap that tiles get in RefreshTile and GetTileData.</summary>
    public class ITilemap
    {
        private readonly Tilemap owner;

        internal ITilemap(Tilemap owner)
        {
            this.owner = owner;
        }

        public TileBase GetTile(Vector3Int position)
        {
            return owner.GetTile(position);
        }

        public void RefreshTile(Vector3Int position)
        {
            owner.MarkDirty(position);
        }
    }

    public class TilemapRenderer : Renderer
    {
    }

    public class Tilemap : Behaviour
    {
        private class Cell
        {
            public TileBase tile;
            public Sprite sprite;
            public Color color = Color.white;
            public TileFlags flags;
            public GameObject instance;
        }

        private readonly Dictionary<Vector3Int, Cell> cells = new Dictionary<Vector3Int, Cell>();
        private readonly List<Vector3Int> dirty = new List<Vector3Int>();
        private ITilemap view;

        private ITilemap View
        {
            get { return view ??= new ITilemap(this); }
        }

        public TileBase GetTile(Vector3Int position)
        {
            return cells.TryGetValue(position, out Cell c) ? c.tile : null;
        }

        public bool HasTile(Vector3Int position)
        {
            return GetTile(position) != null;
        }

        public Sprite GetSprite(Vector3Int position)
        {
            return cells.TryGetValue(position, out Cell c) ? c.sprite : null;
        }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            SetTileWithoutRefresh(position, tile);
            FlushDirty();
        }

        /// <summary>Cells in x-fastest, then y, then z order.</summary>
        public void SetTilesBlock(BoundsInt position, TileBase[] tileArray)
        {
            int i = 0;
            for (int z = 0; z < position.size.z; z++)
                for (int y = 0; y < position.size.y; y++)
                    for (int x = 0; x < position.size.x && i < tileArray.Length; x++)
                        SetTileWithoutRefresh(new Vector3Int(position.position.x + x, position.position.y + y, position.position.z + z), tileArray[i++]);
            FlushDirty();
        }

        private void SetTileWithoutRefresh(Vector3Int position, TileBase tile)
        {
            cells.TryGetValue(position, out Cell cell);
            TileBase old = cell?.tile;
            if (old == tile && tile != null)
                return;
            if (cell != null && cell.instance != null)
            {
                Object.Destroy(cell.instance);
                cell.instance = null;
            }
            if (tile == null)
            {
                cells.Remove(position);
                if (old != null)
                    old.RefreshTile(position, View);
                return;
            }
            if (cell == null)
                cells[position] = cell = new Cell();
            cell.tile = tile;
            cell.color = Color.white;
            tile.RefreshTile(position, View);
            MarkDirty(position);
            TileData data = Compute(position, cell);
            if (data.gameObject != null && gameObject.inScene)
            {
                cell.instance = Object.Instantiate(data.gameObject, transform);
                cell.instance.transform.position = new Vector3(position.x + 0.5f, position.y + 0.5f, 0);
            }
        }

        public void RefreshTile(Vector3Int position)
        {
            TileBase tile = GetTile(position);
            if (tile == null)
                return;
            tile.RefreshTile(position, View);
            FlushDirty();
        }

        /// <summary>Ignored where the tile locks its colour, as in Unity.</summary>
        public void SetColor(Vector3Int position, Color color)
        {
            if (cells.TryGetValue(position, out Cell c) && (c.flags & TileFlags.LockColor) == 0)
                c.color = color;
        }

        internal void MarkDirty(Vector3Int position)
        {
            if (!dirty.Contains(position))
                dirty.Add(position);
        }

        private void FlushDirty()
        {
            while (dirty.Count > 0)
            {
                Vector3Int p = dirty[0];
                dirty.RemoveAt(0);
                if (cells.TryGetValue(p, out Cell c))
                    Compute(p, c);
            }
        }

        private TileData Compute(Vector3Int position, Cell cell)
        {
            TileData data = new TileData { color = Color.white };
            cell.tile.GetTileData(position, View, ref data);
            cell.sprite = data.sprite;
            cell.flags = data.flags;
            if ((data.flags & TileFlags.LockColor) != 0 || cell.color == Color.white)
                cell.color = data.color;
            return data;
        }
    }
}
