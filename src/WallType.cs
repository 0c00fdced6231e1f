/*
 * Editor-created build menu asset for one wall, door or gate tile. Placing it writes the walls
 * tilemap and raises a support count in the cells around it.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "WallType", menuName = "Build Objects/Wall", order = 1)]
public class WallType : ScriptableObject, IBuildMenuAsset
{
    public WallTile wallTile;
    public WallName wallName;
    public WallCategory  wallCategory;
    public RotationSettings rotationSettings;

    public string GetName() {
        return LocalizationManager.instance.GetDisplayName(wallName);
    }

    public Sprite GetMenuGraphics() {
        return wallTile.sprite;
    }

    public Color GetTileSpriteColor()
    {
        return wallTile.color;
    }

    public PlayerManagerState GetBuildState() {
        // The seven door and gate names use structure mode; every other wall name uses wall mode,
        // and wallCategory plays no part.
        if((wallName == WallName.WoodenDoor) || (wallName == WallName.HeavyDoor) || (wallName == WallName.IronDoor) || (wallName == WallName.IronBarsDoor)
         || (wallName == WallName.WoodenGate) || (wallName == WallName.WoodenFenceGate) || (wallName == WallName.IronFenceGate) )
            return PlayerManagerState.BuildStructure;
        else
            return PlayerManagerState.BuildWall;
    }

    public RotationSettings GetRotationSettings() {
        return rotationSettings;
    }

    public Tile GetTile() {
        return wallTile;
    }
    
    public string GetSortingLayerName()
    {
        return "Walls";
    }

    public void BindPrefab() {
        wallTile.gameObject.GetComponent<Wall>().wallType = this;
    }

  public bool CreateInstanceOf(Vector3Int pos) {
      BuildManager.instance.wallsTilemap.SetTile(pos, wallTile);

      // Adds 1 to wallSupportIndex over the 9 by 9 block centred on pos, with offsets from -4 to
      // 4. For example, a wall at (10,10) touches x and y from 6 through 14, and a cell within
      // reach of two walls counts 2.
      for(int i=-4;i<5;i++)
        for(int j=-4;j<5;j++)
            WorldManager.instance.mapData[pos.x+i, pos.y+j].wallSupportIndex++;

      return true;
  }
}
