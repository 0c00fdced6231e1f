/*
 * Four sprites of a tile at quarter turns, plus the wall categories.
 */
using UnityEngine;


[System.Serializable]
public struct TileRenderSet
{
    public Sprite render0; 
    public Sprite render90; 
    public Sprite render180; 
    public Sprite render270;
}

public enum WallCategory {
    Door,
    Fence,
    Wall
};
