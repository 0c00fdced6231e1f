/*
 * Computes the cell bounds that a pivoted footprint covers at a given rotation, relative to the
 * pivot cell.
 */
using UnityEngine;

[System.Serializable]
public class RotationSettings
{
    public bool rotateable;
	public bool mirrorRotation;

    /// <summary>
    /// Only 0, 90, 180 and 270 are handled; any other angle on a rotateable object returns an
    /// all-zero Rect.
    /// </summary>
    public Rect GetCellRectToRotation(int rotation, Vector2Int size, Vector2Int pivot)
    {
        Rect cellRect = new Rect();
        if (rotateable)
        {
            switch (rotation)
            {
                // For example, size (3,2) with pivot (1,0) gives x from -1 to 2 and y from 0 to 2.
                case 0:
                    cellRect.xMin = -pivot.x;
                    cellRect.xMax = size.x - pivot.x;
                    cellRect.yMin = - pivot.y;
                    cellRect.yMax = size.y - pivot.y;
                    break;
                // Quarter turns swap the roles of x and y in both size and pivot.
                case 90:
                    cellRect.xMin = -pivot.y;
                    cellRect.xMax = size.y - pivot.y;
                    cellRect.yMin = - pivot.x;
                    cellRect.yMax = size.x - pivot.x;
                    break;
                // The same example at 180 gives x from -1 to 2 and y from -1 to 1, the extent
                // flipped about the pivot cell.
                case 180:
                    cellRect.xMin = - size.x + 1 + pivot.x;
                    cellRect.xMax = 1 + pivot.x;
                    cellRect.yMin = - size.y + 1 + pivot.y;
                    cellRect.yMax = 1 + pivot.y;
                    break;
                case 270:
                    cellRect.xMin = - size.y + 1 + pivot.y;
                    cellRect.xMax = 1 + pivot.y;
                    cellRect.yMin = - size.x + 1 + pivot.x;
                    cellRect.yMax = 1 + pivot.x;
                    break;
            }
        }
        else
        {
            // Fixed objects ignore pivot and rotation and span from the origin.
            cellRect.xMin = 0;
            cellRect.xMax = size.x;
            cellRect.yMin = 0;
            cellRect.yMax = size.y;
        }
        return cellRect;
    }
}
