/*
 * Shows a cursor tile whose sprite follows its rotation in degrees when rotatable is set, and
 * otherwise uses the Tile's own sprite.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class CursorTile : Tile {
    public SpritesByRotation sprites;
    public int rotation;
    public bool rotatable;
    public override void GetTileData(Vector3Int location, ITilemap tilemap, ref TileData tileData) {
        tileData.color = color;
        tileData.transform = transform;
        tileData.gameObject = gameObject;
        tileData.flags = flags;
        if (rotatable) {
            // Only 0, 90, 180 and 270 match a case, so any other rotation assigns no sprite here.
            switch (rotation) {
                case 0:
                    tileData.sprite = sprites.sprite0;
                    break;
                case 90:
                    tileData.sprite = sprites.sprite90;
                    break;
                case 180:
                    tileData.sprite = sprites.sprite180;
                    break;
                case 270:
                    tileData.sprite = sprites.sprite270;
                    break;
            }
        }
        else {
            tileData.sprite = sprite;
        }
    }
}
