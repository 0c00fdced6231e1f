/*
 * Editor-created build menu asset for one floor tile. It mirrors the object asset, but always uses
 * floor build mode and the Floor sorting layer, and it is placed into the floors tilemap.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "FloorType", menuName = "Build Objects/Floor", order = 2)]
public class FloorType : ScriptableObject, IBuildMenuAsset
{
    public FloorTile floorTile;
    public FloorName floorName;
    public RotationSettings rotationSettings;

    public string GetName() {
        return LocalizationManager.instance.GetDisplayName(floorName);
    }

    public Sprite GetMenuGraphics() {
        return floorTile.sprite;
    }

    public Color GetTileSpriteColor()
    {
        return floorTile.color;
    }

    public Tile GetTile() {
        return floorTile;
    }

    public PlayerManagerState GetBuildState() {
        return PlayerManagerState.BuildFloor;
    }

    public RotationSettings GetRotationSettings() {
        return rotationSettings;
    }
    
    public string GetSortingLayerName()
    {
        return "Floor";
    }

    /// <summary>
    /// Stores this asset in the Floor component on the tile's prefab.
    /// </summary>
    public void BindPrefab() {
        floorTile.gameObject.GetComponent<Floor>().floorType = this;
    }

  /// <summary>
  /// Places the floor tile at pos in the floors tilemap and reports success on every call.
  /// </summary>
  public bool CreateInstanceOf(Vector3Int pos) {
      BuildManager.instance.floorsTilemap.SetTile(pos, floorTile);

      return true;
  }
}
