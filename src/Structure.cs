using UnityEngine;

public class Structure : MonoBehaviour
{
    public Zone parentRoom;
    public StructureAsset structureAsset;
    public IStructureBehavior structureBehavior;
    public int rotation;
    public int spriteMultiplier;
    public Inventory inventory;
    public Vector3Int positionInGrid; //Position keeps shifting on cell so have to save position when spawned. Used for deleting. 
    public SpriteRenderer spriteRednerer;

    public int setID = 0; //setID can be used to visually change object (but shouldn't change anything else)

    public void Awake()
    {

    }

    void OnDestroy()
    {
        if (structureBehavior != null)
            structureBehavior.OnDestroy();
    }

    /// <summary>
    /// Only 0, 90, 180 and 270 pick a sprite; any other rotation leaves the current sprite
    /// unchanged. setID indexes structureAsset.sprites, so it must stay below its length.
    /// </summary>
    public void RefreshSprite()
    {
        switch (rotation)
        {
            case 0:
                spriteRednerer.sprite = structureAsset.sprites[setID].sprite0;
                break;
            case 90:
                spriteRednerer.sprite = structureAsset.sprites[setID].sprite90;
                break; 
            case 180:
                spriteRednerer.sprite = structureAsset.sprites[setID].sprite180;
                break;
            case 270:
                spriteRednerer.sprite = structureAsset.sprites[setID].sprite270;
                break;
            default:
                break;
        }
    }
    public bool SetSetID(int id)
    {
        // Valid ids run from 0 to sprites.Length - 1; with 3 sprite sets, ids 0..2 pass and 3 is
        // rejected without changing setID.
        if(id < 0 || structureAsset.sprites.Length <= id)
        {
            Debug.LogError("This object " + structureAsset.name + " does not support setID of " + id);
            return false; 
        }
        setID = id;
        RefreshSprite();
        return true;
    }

    public bool SetRotation(int r)
    {
        if (r < 0 || r > 360)
        {
            Debug.Log("Can't set rotation below 0 or above 360");
            return false;
        }
        // 360 passes the range check and is folded to 0 here, so stored rotation stays within
        // 0..270.
        if (r % 90 == 0)
        {
            if (r == 360) r = 0; //360 can be manually set
            if (structureAsset.GetRotationSettings().mirrorRotation && r > 90)
            {
                Debug.Log("Rotation of mirrored object must be 0 or 90");
                return false;
            }
            if (structureAsset.GetRotationSettings().rotateable)
            {
                rotation = r;
                RefreshSprite();
                return true;
            }
            return false; //if make it rotateable=false in inspector then won't be rotated
        }
        else
        {
            Debug.Log("Rotation must be divisible by 90");
        }
        return false;
    }
    
    public int RotateRight()
    {
        if (structureAsset.GetRotationSettings().rotateable)
        {
            // Mirrored objects cycle 0 -> 90 -> 0, others 0 -> 90 -> 180 -> 270 -> 0. The sprite
            // is refreshed even when the asset is not rotateable.
            rotation += 90;
            if (structureAsset.GetRotationSettings().mirrorRotation)
            {
                if (rotation == 180) rotation = 0;
            }
            else
            {
                if (rotation == 360) rotation = 0;
            }
        }
        RefreshSprite();
        return rotation;
    }

    /// <summary>
    /// Like RotateRight, a non-rotateable object keeps its rotation. Raising 0 first keeps the
    /// result non-negative: 0 becomes 90 for mirrored objects and 270 otherwise.
    /// </summary>
    public int RotateLeft()
    {
        if (!structureAsset.GetRotationSettings().rotateable)
            return rotation;
        if (structureAsset.GetRotationSettings().mirrorRotation) //if flipped sprite cannot just increase -90
        {
            if (rotation == 0) rotation = 180; //flips between 0 and 180
        }
        else //otherwise go from 0 to 270
        {
            if (rotation == 0) rotation = 360; //this makes 0-90 become 270
        }
        rotation -= 90;
        RefreshSprite();
        return rotation;
    }

    /// <summary>
    /// Flip adds 180 modulo 360; mirrored objects only use 0 and 90, so they are left as is.
    /// </summary>
    public int Flip ()
    {
        if(!structureAsset.GetRotationSettings().mirrorRotation)
        {
            if (rotation == 0) rotation = 180;
            else if (rotation == 90) rotation = 270;
            else if (rotation == 180) rotation = 0;
            else if (rotation == 270) rotation = 90;
        }
        RefreshSprite();
        return rotation;
    }
}
