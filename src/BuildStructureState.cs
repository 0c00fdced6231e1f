using UnityEngine;

/// <summary>
/// Player state for placing, rotating and removing structures; one shared instance, created on
/// first use of Instance.
/// </summary>
public class BuildStructureState : StateMachineState<PlayerManagerState, PlayerManager>
{
    private Cursor cursorScript;
    private CursorTile structureTile;

    private static BuildStructureState instance;

    /// <summary>
    /// Reads the cursor from PlayerManager.instance, so that must exist before Instance is first
    /// read.
    /// </summary>
    private BuildStructureState()
    {
        cursorScript = PlayerManager.instance.cursorScript;
        stateName = PlayerManagerState.BuildStructure;
    }

    public static BuildStructureState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuildStructureState();
            }
            return instance;
        }
    }

    /// <summary>
    /// Drops both drag listeners before refreshing the cursor tile from the new selection, which
    /// starts unrotated.
    /// </summary>
    public override void Reset()
    {
        EventManager.StopListening(EventName.CursorPositionChanged, InstantiateOnCursorPositionChanged);
        EventManager.StopListening(EventName.CursorPositionChanged, DeleteOnCursorPositionChanged);

        cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
        structureTile = (CursorTile)PlayerManager.instance.buildSelection.GetInstanceOfTile();
        SetRotation(0);
    }

    public override void Invoke()
    {
        cursorScript.SetCursorMode(CursorModes.DrawSingleObject);
        structureTile = (CursorTile)PlayerManager.instance.buildSelection.GetInstanceOfTile();
        SetRotation(0);
        UIManager.instance.CloseUIContextMenu();
    }

    public override void Run()
    {
        if (Input.GetKeyUp(KeyCode.R))
        {
            Rotate();
        }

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
                // A plain left release places over every cell the cursor covers, which in
                // rectangle mode is one copy per footprint across the dragged area. A Shift drag
                // has already placed its copies.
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
                cursorScript.SetCursorMode(CursorModes.DrawFilledRectangleCentered);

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
                cursorScript.SetCursorMode(CursorModes.DrawFilledRectangle);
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

    /// <summary>
    /// Turns a rotateable selection a quarter right, the way Structure.RotateRight does: mirrored
    /// assets flip between 0 and 90, others cycle through 0, 90, 180 and 270.
    /// </summary>
    private void Rotate()
    {
        RotationSettings rotationSettings = PlayerManager.instance.buildSelection.GetRotationSettings();
        if (rotationSettings.rotateable)
        {
            int rotation = BuildManager.instance.structurePrefab.GetComponent<Structure>().rotation + 90;
            if (rotationSettings.mirrorRotation)
            {
                if (rotation == 180) rotation = 0;
            }
            else
            {
                if (rotation == 360) rotation = 0;
            }
            SetRotation(rotation);
        }
    }

    /// <summary>
    /// The rotation is written into the structure prefab, from which StructureAsset takes the
    /// collision mask and the rotation of each copy, and into the cursor tile, which is drawn
    /// again with the matching sprite.
    /// </summary>
    private void SetRotation(int rotation)
    {
        BuildManager.instance.structurePrefab.GetComponent<Structure>().rotation = rotation;
        structureTile.rotation = rotation;
        cursorScript.UpdateCursorTile(structureTile);
    }
}
