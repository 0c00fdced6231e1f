/*
 * Holds one sprite for each of four ninety-degree rotations, serializable.
 */
using UnityEngine;

[System.Serializable]
public struct SpritesByRotation
{
    public Sprite sprite0;
    public Sprite sprite90;
    public Sprite sprite180;
    public Sprite sprite270;
}
