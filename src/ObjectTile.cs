/*
 * A tile asset that draws one of four directional sprites: for each cell it finds the BuildObject
 * on the instance placed there, or else on the tile's own prefab, and picks the sprite for that
 * object's rotation from the render set its setID selects.
 */
using UnityEngine.Tilemaps;
using UnityEngine;

[CreateAssetMenu(fileName = "ObjectTile", menuName = "Tiles/Object Tile", order = 3)]
public class ObjectTile : Tile
{
    public TileRenderSet[] renderSets;
    public override void GetTileData(Vector3Int location, ITilemap tilemap, ref TileData tileData)
    {
        tileData.color = this.color;
        tileData.transform = this.transform;
        tileData.gameObject = this.gameObject;
        tileData.flags = this.flags;
        // Looks up the instance spawned at this cell on the build manager's objects tilemap; if
        // one exists but has no BuildObject, the sprite is not set here.
        var ob = BuildManager.instance.objectsTilemap.GetInstantiatedObject(location);
        if (ob != null)
        {
            BuildObject o = ob.GetComponent<BuildObject>();
            if (o != null)
            {
                tileData.sprite = GetSpriteByRotation(o.rotation, o.setID);
            }
        }
        else
        {
            BuildObject o = this.gameObject.GetComponent<BuildObject>();
            if (o != null)
            {
                tileData.sprite = GetSpriteByRotation(o.rotation, o.setID);
            }
        }
    }
    public Sprite GetSpriteByRotation(int rotation, int setID)
    {
        if (setID >= renderSets.Length)
        {
            Debug.LogError("Requested setID is not defined");
            return null;
        }
        if (rotation == 0)
        {
            return renderSets[setID].render0;
        }
        if (rotation == 90)
        {
            return renderSets[setID].render90;
        }
        if (rotation == 180)
        {
            return renderSets[setID].render180;
        }
        if (rotation == 270)
        {
            return renderSets[setID].render270;
        }
        // Any other angle, for example 45, falls back to the 0-degree sprite.
        return renderSets[setID].render0;
    }
}
