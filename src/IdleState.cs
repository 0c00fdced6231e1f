using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player state with nothing chosen and zones hidden; one shared instance, created on first use
/// of Instance.
/// </summary>
public class IdleState : StateMachineState<PlayerManagerState, PlayerManager>
{
    private Cursor cursorScript;
    private Toggle zoneVisibleToggle;

    private static IdleState instance;

    /// <summary>
    /// Reads cursor and toggle from PlayerManager.instance, so that must exist before Instance is
    /// first read.
    /// </summary>
    private IdleState()
    {
        cursorScript = PlayerManager.instance.cursorScript;
        zoneVisibleToggle = PlayerManager.instance.zoneVisibleToggle;
        stateName = PlayerManagerState.Idle;
    }

    public static IdleState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new IdleState();
            }
            return instance;
        }
    }

    public override void Reset()
    {
        cursorScript.SetCursorMode(CursorModes.Idle);
    }

    /// <summary>
    /// Zones are shown in RoomVisibleIdle and while building zones, so coming back to Idle hides
    /// them; the toggle is only written when it is on.
    /// </summary>
    public override void Invoke()
    {
        cursorScript.SetCursorMode(CursorModes.Idle);
        if (zoneVisibleToggle.isOn)
            zoneVisibleToggle.isOn = false;
    }

    public override void Run()
    {
        // Escape closes the top UI; when nothing was closed it clears the zone selection.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!UIManager.instance.CloseTopUI())
            {
                if (PlayerManager.instance.zoneSelection != null)
                    PlayerManager.instance.zoneSelection = null;
            }
        }
    }

    public override void Stop()
    {
        // Idle sets up nothing (no listeners, no cursor tile) that leaving it would have to undo.
    }
}
