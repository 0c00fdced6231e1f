/*
 * Holds two lists of tile positions, border and inner, and tints the walls and floors tilemaps of
 * BuildManager.instance at each of them. HighlightTilesOn and HighlightTilesOff run the same loops
 * and differ only in the color they set.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingTiles {
    public List<Vector3Int> borderTiles;
    public List<Vector3Int> innerTiles;

    #region Constructors
    /// <summary>
    /// Keeps the given lists themselves, not copies, so later changes by the caller show up in the
    /// highlight calls; a null list makes those calls throw.
    /// </summary>
    public BuildingTiles(List<Vector3Int> borderTiles, List<Vector3Int> innerTiles) {
        this.borderTiles = borderTiles;
        this.innerTiles = innerTiles;
    }

    #endregion

    public void HighlightTilesOn() {
        foreach (Vector3Int pos in borderTiles) {
            // Z is forced to 0, so a position given with any z tints the z = 0 cell.
            BuildManager.instance.wallsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 0f, 0f));
            BuildManager.instance.floorsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 0f, 0f));
        }
        foreach (Vector3Int pos in innerTiles) {
            BuildManager.instance.wallsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 0f, 0f));
            BuildManager.instance.floorsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 0f, 0f));
        }
    }

    public void HighlightTilesOff() {
        foreach (Vector3Int pos in borderTiles) {
            BuildManager.instance.wallsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 255f, 255f));
            BuildManager.instance.floorsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 255f, 255f));
        }
        foreach (Vector3Int pos in innerTiles) {
            BuildManager.instance.wallsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 255f, 255f));
            BuildManager.instance.floorsTilemap.SetColor(new Vector3Int(pos.x, pos.y, 0), new Color(255f, 255f, 255f));
        }
    }
}
