using UnityEngine;

/// <summary>
/// Player state for placing, rotating and removing structures; one shared instance, created on
/// first use of Instance.
/// </summary>
public class BuildStructureState : BuildPlacementState
{
    private CursorTile structureTile;

    private static BuildStructureState instance;

    private BuildStructureState() : base(PlayerManagerState.BuildStructure, CursorModes.DrawFilledRectangle, CursorModes.DrawFilledRectangleCentered)
    {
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
    /// A new selection starts unrotated.
    /// </summary>
    protected override void ShowSelection()
    {
        structureTile = (CursorTile)PlayerManager.instance.buildSelection.GetInstanceOfTile();
        SetRotation(0);
    }

    public override void Run()
    {
        if (Input.GetKeyUp(KeyCode.R))
        {
            Rotate();
        }
        base.Run();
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
