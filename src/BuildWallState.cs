/// <summary>
/// Player state for placing and removing walls, which a drag puts on the border of its rectangle;
/// one shared instance, created on first use of Instance.
/// </summary>
public class BuildWallState : BuildPlacementState
{
    private static BuildWallState instance;

    private BuildWallState() : base(PlayerManagerState.BuildWall, CursorModes.DrawRectangle, CursorModes.DrawRectangleCentered)
    {
    }

    public static BuildWallState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuildWallState();
            }
            return instance;
        }
    }
}
