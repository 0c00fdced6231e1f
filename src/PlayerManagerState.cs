/// <summary>
/// Eight player manager modes; Idle is zero and therefore the default.
/// </summary>
public enum PlayerManagerState
{
    Idle,
    BuildWall,
    BuildFloor,
    BuildRoom,
    EditRoom,
    RoomVisibleIdle,
    BuildStructure,
    BuildBuilding
}
