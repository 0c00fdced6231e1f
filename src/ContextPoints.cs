/*
 * Pairs the grid cell an NPC should stand on with the grid cell of the object it acts on.
 */
using UnityEngine;

public struct ContextPoints
{
    public Vector3Int targetNPCPosition;
    public Vector3Int targetObjectPosition;

    public ContextPoints(Vector3Int targetWalkingPosition, Vector3Int targetObjectPosition)
    {
        this.targetNPCPosition = targetWalkingPosition;
        this.targetObjectPosition = targetObjectPosition;
    }
}
