/// <summary>
/// Twelve wall names: solid walls first, then IronBars, fences and MountainWall.
/// </summary>
public enum WallName
{
    StrawWall,
    WattleWall,
    CobWall,
    WoodenWall,
    LimeWall,
    StoneWall,
    BrickWall,
    IronBars,
    WattleFence,
    WoodenFence,
    IronFence,
    MountainWall
}
