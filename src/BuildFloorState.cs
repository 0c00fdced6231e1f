/// <summary>
/// Player state for placing and removing floors; one shared instance, created on first use of
/// Instance.
/// </summary>
public class BuildFloorState : BuildPlacementState
{
    private static BuildFloorState instance;

    private BuildFloorState() : base(PlayerManagerState.BuildFloor, CursorModes.DrawFilledRectangle, CursorModes.DrawFilledRectangleCentered)
    {
    }

    public static BuildFloorState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuildFloorState();
            }
            return instance;
        }
    }
}
