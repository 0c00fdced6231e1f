/*
 * Unity component that exposes a FloorAsset reference on a game object.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
    public FloorAsset floorType;
}
