/*
 * Picks each crop tile's sprite from which of its eight neighbouring cells hold a crop tile with
 * the same cropName. When a cell changes, the surrounding 3x3 block is refreshed so the neighbours
 * pick their sprites again.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "CropTile", menuName = "Tiles/Crop Tile", order = 4)]
public class CropTile : Tile {
    public CropName cropName;
    public Sprite[] sprites;

    public override void GetTileData(Vector3Int location, ITilemap tilemap, ref TileData tileData) {
        tileData.color = color;
        tileData.transform = transform;
        tileData.gameObject = gameObject;
        tileData.flags = flags;

        // Bit i stands for the neighbour at offset Dictionaries.directions[i], and an empty cell
        // leaves its bit false.
        System.Collections.BitArray bitArray = new System.Collections.BitArray(new bool[8]);
        for (int i = 0; i < 8; i++) {
            Vector3Int tilePos = new Vector3Int(location.x + Dictionaries.directions[i, 0], location.y + Dictionaries.directions[i, 1], 0);
            CropTile cropTile = (CropTile)tilemap.GetTile(tilePos);
            if (cropTile != null) {
                if (cropTile.cropName == cropName) bitArray[i] = true;
            }
        }
        // Copying the eight bits into an int gives a mask from 0 to 255; if only neighbours 0 and
        // 2 match, the mask is 1 + 4 = 5.
        int[] value = new int[1];
        bitArray.CopyTo(value, 0);
        // A mask that isn't a key in ComplexTileMaskKey leaves spriteIndex at 0, so sprites[0] is
        // shown.
        Dictionaries.ComplexTileMaskKey.TryGetValue(value[0], out int spriteIndex);
        tileData.sprite = sprites[spriteIndex];
    }

    public override void RefreshTile(Vector3Int location, ITilemap tilemap) {
        for (int y = -1; y <= 1; y++) {
            for (int x = -1; x <= 1; x++) {
                Vector3Int pos = new Vector3Int(location.x + x, location.y + y, location.z);
                if (tilemap.GetTile(pos) != null) tilemap.RefreshTile(pos);
            }
        }
    }
}
