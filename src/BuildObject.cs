/*
 * Holds a placed object's render set, owning room and facing in degrees, following its type's
 * rotation settings: only 0, 90, 180 and 270 are valid, mirrored types use just 0 and 90, and
 * non-rotateable types are refused by SetRotation and RotateRight. The rotate and flip methods
 * step the stored angle and wrap it back into that range.
 */
using UnityEngine;

public class BuildObject : MonoBehaviour
{
    public int setID;
    public Room parentRoom;

    /// <summary>
    /// Degrees of facing, read by ObjectTile to choose a sprite; any value other than 0, 90, 180 or
    /// 270 renders as the 0-degree sprite.
    /// </summary>
    public int rotation;

    public BuildObjectType buildObjectType;

    /// <summary>
    /// Accepts only multiples of 90 from 0 to 360 (mirrored types only 0 and 90) and stores 360 as 0.
    /// Returns false when the value is rejected or the type is not rotateable.
    /// </summary>
    public bool SetRotation(int r)
    {
        if (r < 0 || r>360)
        {
            Debug.Log("Can't set rotation below 0 or above 360");
            return false;
        }
        if (r % 90 != 0)
        {
            Debug.Log("Rotation must be divisible by 90");
            return false;
        }
        if (buildObjectType.GetRotationSettings().mirrorRotation == true)
        {
            if (r == 180 || r == 270)
            {
                Debug.Log("Rotation of mirrored object must be 0 or 90");
                return false;
            }
        }
        if (buildObjectType.GetRotationSettings().rotateable == true)
        {
            if (r == 360)
            {
                r = 0;
            }
            rotation = r;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void RotateRight()
    {
            if (buildObjectType.GetRotationSettings().rotateable == true)
        {
            // Steps clockwise and wraps: a mirrored type goes from 90 back to 0 through 180, and
            // other types go from 270 back to 0 through 360.
            rotation = rotation + 90;
            if (buildObjectType.GetRotationSettings().mirrorRotation == true)
            {
                if (rotation == 180)
                {
                    rotation = 0;
                }
            }
            else
            {
                if (rotation == 360)
                {
                    rotation = 0;
                }
            }
        }
    }

    public void RotateLeft()
    {
            if (buildObjectType.GetRotationSettings().rotateable == false)
                return;
            // Raising 0 to the wrap value before subtracting 90 yields 90 for mirrored types and
            // 270 for others, so a left step from 0 stays in range.
            if (buildObjectType.GetRotationSettings().mirrorRotation == true)
        {
            if (rotation == 0)
            {
                rotation = 180;
            }
           
        }
        else
        {
            if (rotation == 0)
            {
                rotation = 360;
            }
        }
        rotation = rotation - 90;
    }

    public void Flip()
    {
        // Turns a non-mirrored object by 180 degrees, so 90 becomes 270 and 180 becomes 0;
        // mirrored types keep their angle.
        if (buildObjectType.GetRotationSettings().mirrorRotation == false)
        {
            if (rotation == 0)
            {
                rotation = 180;
            }
            else if (rotation == 90)
            {
                rotation = 270;
            }
            else if (rotation == 180)
            {
                rotation = 0;
            }
            else if (rotation == 270)
            {
                rotation = 90;
            }
        }
    }
}
