/*
 * Chooses each zone cell's sprite from which of its eight neighbours belong to the same zone.
 * Membership comes from WorldManager's map data and is compared by zone id, not read from the
 * tilemap. Two touching zones of the same type therefore still draw an edge between them. When a
 * cell changes, the surrounding 3x3 block is refreshed so the neighbours pick their sprites again.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "ZoneTile", menuName = "Tiles/Zone Tile", order = 4)]
public class ZoneTile : Tile {
    public Sprite[] sprites;

    public override void GetTileData(Vector3Int location, ITilemap tilemap, ref TileData tileData) {
        tileData.color = color;
        tileData.transform = transform;
        tileData.gameObject = gameObject;
        tileData.flags = flags;
        tileData.sprite = SelectSprite(location.x, location.y, tilemap);
    }

    public override void RefreshTile(Vector3Int location, ITilemap tilemap) {
        for (int y = -1; y <= 1; y++) {
            for (int x = -1; x <= 1; x++) {
                Vector3Int pos = new Vector3Int(location.x + x, location.y + y, location.z);
                if (tilemap.GetTile(pos) != null) tilemap.RefreshTile(pos);
            }
        }
    }

    public Sprite SelectSprite(int x, int y, ITilemap tilemap) {
        int[] mask = new int[1];
        System.Collections.BitArray bitArray = new System.Collections.BitArray(new bool[8]);
        Zone zone = WorldManager.instance.mapData[x, y].zoneScript;
        // A cell with no zone only has its coordinates logged here.
        if (zone == null) Debug.Log(x + " " + y);
        for (int i = 0; i < 8; i++) {
            Zone neighbourZone = WorldManager.instance.mapData[x + Dictionaries.directions[i, 0], y + Dictionaries.directions[i, 1]].zoneScript;
            if (neighbourZone != null) {
                if (zone.id == neighbourZone.id) bitArray[i] = true;
            }
        }
        bitArray.CopyTo(mask, 0);
        // The mask is built as in CropTile: bit i stands for offset directions[i], and a mask
        // missing from ComplexTileMaskKey gives sprites[0].
        Dictionaries.ComplexTileMaskKey.TryGetValue(mask[0], out int spriteIndex);
        return sprites[spriteIndex];
    }
}
