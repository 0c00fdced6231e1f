/// <summary>
/// Shared NPC constants. Times are in game seconds, as GameManager counts them; distances are in
/// world units, one unit per grid cell.
/// </summary>
public static class NPC_GLOBALS
{
    /// <summary>
    /// Walking speed in cells per real second at game speed 1.
    /// </summary>
    public const float STANDARD_MOVEMENT_SPEED = 1.5f;

    /// <summary>
    /// Space an NPC takes, in cells.
    /// </summary>
    public const int STANDARD_SIZE_RADIUS = 1;

    /// <summary>
    /// Added to the priority of the goal being executed, so a slightly higher goal does not break
    /// the running plan.
    /// </summary>
    public const int CURRENT_GOAL_BONUS = 5;

    /// <summary>
    /// Wait between two path requests while the path finder has no path ready.
    /// </summary>
    public const float FIND_PATH_FAIL_WAIT_TIME = 60f;

    /// <summary>
    /// How long an activity with no reachable target stays out of the planner (ten game minutes).
    /// </summary>
    public const float SUSPEND_UNAVAILABLE_ACTIVITY_TIME = 10 * 60f;

    /// <summary>
    /// Distance to a cell centre at which a walking step counts as finished. It is larger than half
    /// the distance covered in one physics step, so the NPC cannot overshoot back and forth.
    /// </summary>
    public const float TARGET_REACHED_THRESHOLD = 0.1f;

    /// <summary>
    /// Cap of each ability (STR, INT, CHAR).
    /// </summary>
    public const int MAX_ABILITY_POINTS = 10;
}
