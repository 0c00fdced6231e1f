using UnityEngine;

/// <summary>
/// Player state shared by walls, floors and structures: left press and drag place the selection
/// over the cursor cells, right drag removes, Escape closes the top UI or drops the selection.
/// </summary>
public abstract class BuildPlacementState : StateMachineState<PlayerManagerState, PlayerManager>
{
    protected Cursor cursorScript;
    private CursorModes dragMode;
    private CursorModes centeredMode;

    /// <summary>
    /// Reads the cursor from PlayerManager.instance, so that must exist before Instance is first
    /// read. dragMode is the cursor of a left drag, centeredMode that of Ctrl.
    /// </summary>
    protected BuildPlacementState(PlayerManagerState name, CursorModes dragMode, CursorModes centeredMode)
    {
        cursorScript = PlayerManager.instance.cursorScript;
        stateName = name;
        this.dragMode = dragMode;
        this.centeredMode = centeredMode;
    }

    /// <summary>
    /// Shows the selection on the cursor.
    /// </summary>
    protected virtual void ShowSelection()
    {
        cursorScript.UpdateCursorTile(PlayerManager.instance.buildSelection.GetInstanceOfTile());
    }

    /// <summary>
    /// Drops both drag listeners before refreshing the cursor tile from the new selection.
    /// </summary>
    public override void Reset()
    {
        EventManager.StopListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
        EventManager.StopListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);

        cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
        ShowSelection();
    }

    public override void Invoke()
    {
        cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
        ShowSelection();
        UIManager.instance.CloseUIContextMenu();
    }

    public override void Run()
    {
        // Escape first closes the top UI; only when nothing was closed does it drop the
        // selection, which returns to Idle.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!UIManager.instance.CloseTopUI())
                PlayerManager.instance.buildSelection = null;
        }
        else if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.GetMouseButtonUp(0) && !Input.GetKey(KeyCode.LeftShift))
            {
                // A plain left release places over every cell the cursor covers in its drag mode.
                // A Shift drag has already placed its cells.
                PlayerManager.instance.buildSelection.InstantiateFromList(cursorScript.GetCursorPosList());
            }
            else if (Input.GetMouseButtonDown(0) && Input.GetKey(KeyCode.LeftShift))
            {
                // Shift-press places once immediately, then keeps placing on each cursor move
                // until the left button is released.
                PlayerManager.instance.buildSelection.InstantiateFromList(cursorScript.GetCursorPosList());
                EventManager.StartListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
            }
            else if (Input.GetMouseButtonDown(1))
            {
                // Right-press removes under the cursor at once, then on each cursor move until
                // the right button is released.
                BuildManager.RemoveAtPosLIst(cursorScript.GetCursorPosList());
                EventManager.StartListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);
            }

            //Select Mode
            if (Input.GetMouseButton(1))
            {
                cursorScript.SetCursorMode(CursorModes.IdleSelection);
            }
            //Draw Rectangle
            else if (Input.GetKey(KeyCode.LeftControl))
            {
                cursorScript.SetCursorMode(centeredMode);

                // Scroll changes the centered rectangle only while Ctrl is held; each notch steps
                // the size once.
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
                cursorScript.SetCursorMode(dragMode);
            }
            //Default single object
            else
            {
                cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
            }
        }

        // Release checks sit outside the pointer-over-UI test so a drag ending over UI still
        // unsubscribes.
        if (Input.GetMouseButtonUp(1))
        {
            EventManager.StopListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);
        }
        if (Input.GetMouseButtonUp(0))
        {
            EventManager.StopListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
        }
    }

    /// <summary>
    /// Leaving the state removes both listeners and clears the cursor tile so nothing keeps editing
    /// the map.
    /// </summary>
    public override void Stop()
    {
        EventManager.StopListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
        EventManager.StopListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);

        cursorScript.SetCursorMode(CursorModes.Idle);
        cursorScript.UpdateCursorTile(null);
    }

    public void InstantiateOnCursorPositionChanged()
    {
        PlayerManager.instance.buildSelection.InstantiateFromList(cursorScript.GetCursorPosList());
    }

    public void DeleteOnCursorPositionChanged()
    {
        BuildManager.RemoveAtPosLIst(cursorScript.GetCursorPosList());
    }
}
