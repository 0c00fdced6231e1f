/*
 * Holds the single player state in which zones are shown and the cursor highlights rooms. Run acts
 * only while there is no build selection. In that case Escape closes UI, deselects a zone, or
 * hides the zones, and a left click on the map either adopts an unowned zone as the build
 * selection (with Alt) or selects a zone and opens its context menu. Stop returns the cursor to
 * idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomVisibleIdleState : StateMachineState<PlayerManagerState, PlayerManager>
{
    private Cursor cursorScript;
    private static RoomVisibleIdleState instance;
    private Toggle zoneVisibleToggle;

    /// <summary>
    /// Needs PlayerManager.instance to exist when Instance is first read.
    /// </summary>
    private RoomVisibleIdleState()
    {
        cursorScript = PlayerManager.instance.cursorScript;
        stateName = PlayerManagerState.RoomVisibleIdle;
        zoneVisibleToggle = PlayerManager.instance.zoneVisibleToggle;
    }

    public static RoomVisibleIdleState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoomVisibleIdleState();
            }
            return instance;
        }
    }

    public override void Reset()
    {
        cursorScript.SetCursorMode(CursorModes.IdleHighlightRoom);
    }

    /// <summary>
    /// Entering also turns the zone toggle on, while Reset only restores the cursor mode.
    /// </summary>
    public override void Invoke()
    {
        cursorScript.SetCursorMode(CursorModes.IdleHighlightRoom);
        zoneVisibleToggle.isOn = true;
    }

    public override void Run()
    {
        // An Alt click below sets a build selection, and from then on this method does nothing
        // while that selection stays set.
        if (PlayerManager.instance.buildSelection == null)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Escape works in steps. A UI close wins first, then a selected zone is
                // deselected, and only when there is neither are the zones hidden. With a menu and
                // a selection, three presses end with the zones hidden.
                if (!UIManager.instance.CloseTopUI())
                {
                    if (PlayerManager.instance.zoneSelection != null)
                        PlayerManager.instance.zoneSelection = null;
                    else
                        zoneVisibleToggle.isOn = false;
                }
            }
            else if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                // Reached only while the pointer is off the UI. Releasing the left button with Alt
                // on an unowned zone takes that zone and its type as the zone and build
                // selections.
                if (Input.GetMouseButtonUp(0) && Input.GetKey(KeyCode.LeftAlt))
                {
                    Vector3Int pos = cursorScript.GetCursorPos();
                    if (WorldManager.IsWithinMapBoundaries(pos) && WorldManager.instance.mapData[pos.x, pos.y].zoneScript != null && WorldManager.instance.mapData[pos.x, pos.y].zoneScript.owned == false)
                    {
                        PlayerManager.instance.zoneSelection = WorldManager.instance.mapData[pos.x, pos.y].zoneScript;
                        PlayerManager.instance.buildSelection = WorldManager.instance.mapData[pos.x, pos.y].zoneScript.zoneType;
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    Vector3Int pos = cursorScript.GetCursorPos();
                    // A click outside the map does nothing.
                    if (WorldManager.IsWithinMapBoundaries(pos))
                    {
                        // A click on a zoned cell selects that zone and opens the zone context
                        // menu at the cursor's world position. A click on an empty cell clears the
                        // selection.
                        if (WorldManager.instance.mapData[pos.x, pos.y].zoneScript != null)
                        {
                            PlayerManager.instance.zoneSelection = WorldManager.instance.mapData[pos.x, pos.y].zoneScript;
                            UIManager.instance.InstantiateContextMenu(UIContextMenuName.Zone).GetComponent<UIZoneContextMenu>().Open(PlayerManager.instance.zoneSelection, cursorScript.GetCursorPosW());
                        }
                        else
                        {
                            PlayerManager.instance.zoneSelection = null;
                        }
                    }
                }
            }
        }
    }

    public override void Stop()
    {
        cursorScript.SetCursorMode(CursorModes.Idle);
    }
}
