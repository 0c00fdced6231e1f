using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Follows the mouse over the world grid, draws the cursor tile on its own tilemap over the cells
/// of the current mode, and raises CursorPositionChanged when the cell under the mouse changes.
/// </summary>
public class Cursor : MonoBehaviour
{
    public Tilemap cursorTilemap;

    private CursorModes cursorMode = CursorModes.Idle;
    private Tile cursorTile;
    private Vector3 cursorPosW;
    private Vector3Int cursorPos;
    // Cell under the cursor when the current mode began: the fixed corner of the dragged
    // rectangles.
    private Vector3Int startPos;
    // Half the side of the centred rectangles: 1 gives 3x3, 0 a single cell.
    private int rectangleSize = 1;
    private List<Vector3Int> drawnPosList = new List<Vector3Int>();
    private Zone highlightedZone;

    void Update()
    {
        cursorPosW = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The camera sits at a negative z; the map cells are on z = 0.
        cursorPosW.z = 0;
        Vector3Int newPos = WorldManager.instance.worldGrid.WorldToCell(cursorPosW);
        if (newPos != cursorPos)
        {
            cursorPos = newPos;
            Redraw();
            EventManager.TriggerEvent(EventName.CursorPositionChanged);
        }
        HighlightZoneUnderCursor();
    }

    /// <summary>
    /// Entering a different mode makes the cell under the cursor the corner the dragged
    /// rectangles start from; setting the current mode again changes nothing.
    /// </summary>
    public void SetCursorMode(CursorModes mode)
    {
        if (cursorMode != mode)
        {
            cursorMode = mode;
            startPos = cursorPos;
            Redraw();
        }
    }

    /// <summary>
    /// Draws the given tile over the cursor cells from now on; null clears the cursor.
    /// </summary>
    public void UpdateCursorTile(Tile tile)
    {
        cursorTile = tile;
        Redraw();
    }

    public Vector3Int GetCursorPos()
    {
        return cursorPos;
    }

    public Vector3 GetCursorPosW()
    {
        return cursorPosW;
    }

    public void IncreaseRectangleSize()
    {
        rectangleSize++;
        Redraw();
    }

    public void DecreaseRectangleSize()
    {
        if (rectangleSize > 0)
            rectangleSize--;
        Redraw();
    }

    /// <summary>
    /// Cells the current mode covers: the cursor cell in the idle and single-object modes; the
    /// rectangle from the mode's start cell to the cursor, filled (IdleSelection,
    /// DrawFilledRectangle) or its border (DrawRectangle); the rectangle centred on the cursor
    /// that Increase/DecreaseRectangleSize resize, filled or its border; or the tiles of the
    /// building under the cursor. The filled draw modes step by the footprint of a selected
    /// structure at its current rotation, so each cell listed is the origin of one copy.
    /// </summary>
    public List<Vector3Int> GetCursorPosList()
    {
        List<Vector3Int> posList = new List<Vector3Int>();
        Vector3Int centredMin = new Vector3Int(cursorPos.x - rectangleSize, cursorPos.y - rectangleSize, 0);
        Vector3Int centredMax = new Vector3Int(cursorPos.x + rectangleSize, cursorPos.y + rectangleSize, 0);
        switch (cursorMode)
        {
            case CursorModes.IdleSelection:
                AddFilledRectangle(posList, startPos, cursorPos, new Vector2Int(1, 1));
                break;
            case CursorModes.DrawRectangle:
                AddRectangleBorder(posList, startPos, cursorPos);
                break;
            case CursorModes.DrawRectangleCentered:
                AddRectangleBorder(posList, centredMin, centredMax);
                break;
            case CursorModes.DrawFilledRectangle:
                AddFilledRectangle(posList, startPos, cursorPos, GetSelectionStep());
                break;
            case CursorModes.DrawFilledRectangleCentered:
                AddFilledRectangle(posList, centredMin, centredMax, GetSelectionStep());
                break;
            case CursorModes.DrawCursorFromBuilding:
                AddBuildingTiles(posList);
                break;
            default:
                posList.Add(cursorPos);
                break;
        }
        return posList;
    }

    /// <summary>
    /// Walks from the start cell towards the end cell in steps of the given size, both ends
    /// included when the steps land on them.
    /// </summary>
    private void AddFilledRectangle(List<Vector3Int> posList, Vector3Int from, Vector3Int to, Vector2Int step)
    {
        int dirX = to.x < from.x ? -1 : 1;
        int dirY = to.y < from.y ? -1 : 1;
        for (int x = from.x; (to.x - x) * dirX >= 0; x += step.x * dirX)
        {
            for (int y = from.y; (to.y - y) * dirY >= 0; y += step.y * dirY)
            {
                posList.Add(new Vector3Int(x, y, 0));
            }
        }
    }

    private void AddRectangleBorder(List<Vector3Int> posList, Vector3Int from, Vector3Int to)
    {
        int xMin = Mathf.Min(from.x, to.x);
        int xMax = Mathf.Max(from.x, to.x);
        int yMin = Mathf.Min(from.y, to.y);
        int yMax = Mathf.Max(from.y, to.y);
        for (int x = xMin; x <= xMax; x++)
        {
            for (int y = yMin; y <= yMax; y++)
            {
                if (x == xMin || x == xMax || y == yMin || y == yMax)
                    posList.Add(new Vector3Int(x, y, 0));
            }
        }
    }

    /// <summary>
    /// Building cells are found through mapData.buildingObject; outside a building the list
    /// stays empty.
    /// </summary>
    private void AddBuildingTiles(List<Vector3Int> posList)
    {
        if (WorldManager.IsWithinMapBoundaries(cursorPos) && WorldManager.instance.mapData[cursorPos.x, cursorPos.y].buildingObject != null)
        {
            BuildingTiles buildingTiles = WorldManager.instance.mapData[cursorPos.x, cursorPos.y].buildingObject.GetComponent<Building>().buildingTiles;
            posList.AddRange(buildingTiles.borderTiles);
            posList.AddRange(buildingTiles.innerTiles);
        }
    }

    /// <summary>
    /// One cell for anything but a structure; for a structure the width and height of its
    /// footprint at the rotation held by the structure prefab, as StructureAsset reads it.
    /// </summary>
    private Vector2Int GetSelectionStep()
    {
        StructureAsset structureAsset = PlayerManager.instance.buildSelection as StructureAsset;
        if (structureAsset == null)
            return new Vector2Int(1, 1);

        int rotation = BuildManager.instance.structurePrefab.GetComponent<Structure>().rotation;
        Rect cellRect = structureAsset.GetRotationSettings().GetCellRectToRotation(rotation, structureAsset.size, structureAsset.pivot);
        return new Vector2Int((int)(cellRect.xMax - cellRect.xMin), (int)(cellRect.yMax - cellRect.yMin));
    }

    /// <summary>
    /// Takes the cursor tile off the cells it was drawn on and draws it again on the cells of the
    /// current mode.
    /// </summary>
    private void Redraw()
    {
        foreach (Vector3Int pos in drawnPosList)
        {
            cursorTilemap.SetTile(pos, null);
        }
        drawnPosList.Clear();

        if (cursorTile != null)
        {
            drawnPosList = GetCursorPosList();
            foreach (Vector3Int pos in drawnPosList)
            {
                cursorTilemap.SetTile(pos, cursorTile);
            }
        }
    }

    /// <summary>
    /// In IdleHighlightRoom the zone under the cursor is highlighted and the one left behind is
    /// unhighlighted (Zone keeps a selected zone highlighted). In any other mode none is.
    /// </summary>
    private void HighlightZoneUnderCursor()
    {
        Zone zone = null;
        if (cursorMode == CursorModes.IdleHighlightRoom && WorldManager.IsWithinMapBoundaries(cursorPos))
            zone = WorldManager.instance.mapData[cursorPos.x, cursorPos.y].zoneScript;

        if (zone != highlightedZone)
        {
            if (highlightedZone != null)
                highlightedZone.ToggleHighlighted(false);
            highlightedZone = zone;
        }
        // Asked every frame, as a zone deselected under the cursor loses its highlight.
        if (highlightedZone != null)
            highlightedZone.ToggleHighlighted(true);
    }
}
