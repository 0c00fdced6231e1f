/*
 * Editor-created build menu asset that wraps one object tile and its name. Its getters feed the
 * build menu and placement, and placing it writes the tile into the objects tilemap.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "BuildObjectType", menuName = "Build Objects/BuildObjectType", order = 4)]
public class BuildObjectType : ScriptableObject, IBuildMenuAsset
{
    public ObjectTile objectTile;
    public BuildObjectName buildObjectName;
    public RotationSettings rotationSettings;
    public Vector2 size;

    public string GetName() {
        return LocalizationManager.instance.GetDisplayName(buildObjectName);
    }

    public Sprite GetMenuGraphics() {
        return objectTile.sprite;
    }

    public Color GetTileSpriteColor()
    {
        return objectTile.color;
    }

    /// <summary>
    /// Only FarmSpot is placed in floor build mode; every other object name uses structure mode.
    /// </summary>
    public PlayerManagerState GetBuildState() {
        if(buildObjectName == BuildObjectName.FarmSpot)
            return PlayerManagerState.BuildFloor;
        else
            return PlayerManagerState.BuildStructure;
    }

    public RotationSettings GetRotationSettings() {
        return rotationSettings;
    }
    
    public string GetSortingLayerName()
    {
        return "Items";
    }

    public Tile GetTile() {
        return objectTile;
    }

    /// <summary>
    /// Writes this asset and a rotation of 0 into the BuildObject component on the tile's prefab,
    /// so the prefab carries a reference back to this asset.
    /// </summary>
    public void BindPrefab() {
        objectTile.gameObject.GetComponent<BuildObject>().buildObjectType = this;
        objectTile.gameObject.GetComponent<BuildObject>().rotation = 0;
    }

    /// <summary>
    /// Only sets the tile at pos in the objects tilemap, and returns true on every call.
    /// </summary>
    public bool CreateInstanceOf(Vector3Int pos) {
        BuildManager.instance.objectsTilemap.SetTile(pos, objectTile);

        return true;
    }
}
