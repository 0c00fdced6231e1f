/*
 * Holds the single player state for placing room zones. On entry the cursor draws the tile of
 * PlayerManager's build selection, and each frame Run reads keys and mouse to choose a cursor
 * mode, place tiles, or start placing or deleting that continues as the cursor moves. Continuous
 * actions subscribe InstantiateOnCursorPositionChanged or DeleteOnCursorPositionChanged to
 * CursorPositionChanged when a button is pressed, and Run unsubscribes them when that button is
 * released. Reset and Stop remove both handlers, so none outlives a switch of state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class BuildRoomState : StateMachineState<PlayerManagerState, PlayerManager>
{
    private Cursor cursorScript;
    private Tile roomTile;
    private Toggle zoneVisibleToggle;

    private static BuildRoomState instance;

    /// <summary>
    /// Reads the cursor and toggle from PlayerManager.instance, so PlayerManager must exist before
    /// Instance is first read.
    /// </summary>
    private BuildRoomState()
    {
        cursorScript = PlayerManager.instance.cursorScript;
        zoneVisibleToggle = PlayerManager.instance.zoneVisibleToggle;
        stateName = PlayerManagerState.BuildRoom;
    }

    /// <summary>
    /// Created on first access and reused afterwards, so roomTile and the other fields keep their
    /// values between visits to this state.
    /// </summary>
    public static BuildRoomState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuildRoomState();
            }
            return instance;
        }
    }

    /// <summary>
    /// Drops both handlers first, so a press held across the reset stops placing or deleting. It
    /// then reloads the tile from the current build selection, which must not be null here.
    /// </summary>
    public override void Reset()
    {
        EventManager.StopListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
        EventManager.StopListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);

        cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
        roomTile = PlayerManager.instance.buildSelection.GetInstanceOfTile();
        cursorScript.UpdateCursorTile(roomTile);

    }

    /// <summary>
    /// Entering shows the zones by switching the toggle on and closes any open context menu,
    /// besides loading the cursor tile as Reset does.
    /// </summary>
    public override void Invoke()
    {
        cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
        roomTile = PlayerManager.instance.buildSelection.GetInstanceOfTile();
        cursorScript.UpdateCursorTile(roomTile);
        zoneVisibleToggle.isOn = true;
        UIManager.instance.CloseUIContextMenu();
    }

    public override void Run()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Only when CloseTopUI reports that nothing was closed does Escape clear the build and
            // zone selections. So with a menu open, the first press closes the menu and a second
            // press clears the selections.
            if (!UIManager.instance.CloseTopUI())
            {
                if (PlayerManager.instance.buildSelection != null)
                    PlayerManager.instance.buildSelection = null;
                if (PlayerManager.instance.zoneSelection != null)
                    PlayerManager.instance.zoneSelection = null;
            }
        }
        else if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            // Reached only while the pointer is off the UI, so clicks on panels never build.
            // Releasing the left button with Alt but not Control adopts an unowned zone under the
            // cursor: the zone becomes the zone selection and its type becomes the build
            // selection.
            if (Input.GetMouseButtonUp(0) && Input.GetKey(KeyCode.LeftAlt) && !Input.GetKey(KeyCode.LeftControl))
            {
                Vector3Int pos = cursorScript.GetCursorPos();
                // A click outside the map picks nothing.
                if (WorldManager.IsWithinMapBoundaries(pos) && WorldManager.instance.mapData[pos.x, pos.y].zoneScript != null && WorldManager.instance.mapData[pos.x, pos.y].zoneScript.owned == false)
                {
                    PlayerManager.instance.zoneSelection = WorldManager.instance.mapData[pos.x, pos.y].zoneScript;
                    PlayerManager.instance.buildSelection = WorldManager.instance.mapData[pos.x, pos.y].zoneScript.zoneType;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // A plain left release places the build selection on every cell the cursor covers,
                // for example the whole rectangle dragged while the button was held.
                PlayerManager.instance.buildSelection.InstantiateFromList(cursorScript.GetCursorPosList());
            }
            else if (Input.GetMouseButtonDown(0) && Input.GetKey(KeyCode.LeftShift))
            {
                Debug.Log("No");
                // Pressing left with Shift places once at once and then again on every cursor
                // move, until the left release below unsubscribes the handler.
                PlayerManager.instance.buildSelection.InstantiateFromList(cursorScript.GetCursorPosList());
                EventManager.StartListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
            }
            else if (Input.GetMouseButtonDown(1))
            {
                // Pressing right clears the zone selection and deletes zones under the cursor on
                // every move, until the right release below.
                PlayerManager.instance.zoneSelection = null;
                EventManager.StartListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);
            }

            //Select Mode
            if (Input.GetMouseButton(1))
            {
                // The cursor mode is picked each frame, first match wins: right held, Alt with
                // Control, Alt, Control, Shift, left held, then the default.
                cursorScript.SetCursorMode(CursorModes.IdleSelection);
            }
            //Selecting rooms
            else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.LeftControl))
            {
                cursorScript.SetCursorMode(CursorModes.DrawCursorFromBuilding);
            }
            else if (Input.GetKey(KeyCode.LeftAlt))
            {
                cursorScript.SetCursorMode(CursorModes.IdleHighlightRoom);
            }
            //Draw Rectangle
            else if (Input.GetKey(KeyCode.LeftControl))
            {
                cursorScript.SetCursorMode(CursorModes.DrawFilledRectangleCentered);

                // Only the sign of the scroll is checked, so the rectangle grows or shrinks by at
                // most one step per frame.
                float scroll = Input.GetAxis("Mouse ScrollWheel");
                if (scroll > 0f)
                {
                    cursorScript.IncreaseRectangleSize();
                }
                else if (scroll < 0f)
                {
                    cursorScript.DecreaseRectangleSize();
                }
            }
            //Default SingleObject
            else if (Input.GetKey(KeyCode.LeftShift))
            {
                cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
            }
            //Default Rectangle
            else if (Input.GetMouseButton(0))
            {
                // Holding left alone drags a filled rectangle, which the left release branch above
                // then fills.
                cursorScript.SetCursorMode(CursorModes.DrawFilledRectangle);
            }
            //Default single object
            else
            {
                cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
            }
        }

        // These release checks sit outside the pointer-over-UI test, so releasing a button over a
        // panel still ends the drag.
        if (Input.GetMouseButtonUp(1))
        {
            EventManager.StopListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);

        }
        if (Input.GetMouseButtonUp(0))
        {
            EventManager.StopListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
        }
    }

    public override void Stop()
    {
        EventManager.StopListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
        EventManager.StopListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);

        // Leaving the state returns the cursor to idle with no tile, after both handlers are
        // removed.
        cursorScript.SetCursorMode(CursorModes.Idle);
        cursorScript.UpdateCursorTile(null);
    }

    public void InstantiateOnCursorPositionChanged()
    {
        PlayerManager.instance.buildSelection.InstantiateFromList(cursorScript.GetCursorPosList());
    }

    public void DeleteOnCursorPositionChanged()
    {
        // Removes zones from every cell the cursor covers.
        ZoneAsset.RemoveFromList(cursorScript.GetCursorPosList());
    }
}
