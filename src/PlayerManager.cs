using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that holds the player's cursor, the build and zone selections and the state machine
/// of the player states, whose current state runs every frame.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance = null;

    public Cursor cursorScript;
    // Set by ZoneVisibleToggleButton when the HUD wakes.
    public Toggle zoneVisibleToggle;

    public PlayerStateMachine stateMachine;

    private IBuildMenuAsset buildSelectionAsset;
    private Zone selectedZone;

    /// <summary>
    /// Setting an asset enters its build state, or resets that state when it is already the
    /// current one; setting null returns to Idle.
    /// </summary>
    public IBuildMenuAsset buildSelection
    {
        get
        {
            return buildSelectionAsset;
        }
        set
        {
            buildSelectionAsset = value;
            if (buildSelectionAsset != null)
                stateMachine.UpdateState(buildSelectionAsset.GetBuildState());
            else
                stateMachine.UpdateState(PlayerManagerState.Idle);
        }
    }

    /// <summary>
    /// The old zone is deselected and the new one selected, so Zone.selected is true only on the
    /// current selection. A zone destroyed meanwhile compares equal to null and is skipped.
    /// </summary>
    public Zone zoneSelection
    {
        get
        {
            return selectedZone;
        }
        set
        {
            if (selectedZone != null)
                selectedZone.ToggleSelected(false);
            selectedZone = value;
            if (selectedZone != null)
                selectedZone.ToggleSelected(true);
        }
    }

    void Awake()
    {
        // The first instance becomes the shared one; later copies destroy their own object.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        stateMachine = new PlayerStateMachine();

        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(instance);
    }

    void Update()
    {
        stateMachine.Run();
    }

    /// <summary>
    /// The zone toggle switches between Idle (off) and RoomVisibleIdle (on) only while nothing is
    /// chosen for building, so it never leaves BuildRoom or another build state.
    /// </summary>
    public void OnZoneToggleValueChanged(bool value)
    {
        if (buildSelection == null)
        {
            if (value)
                stateMachine.UpdateState(PlayerManagerState.RoomVisibleIdle);
            else
                stateMachine.UpdateState(PlayerManagerState.Idle);
        }
    }

    /// <summary>
    /// Keeps the current player state. A change stops the old state at once and invokes the new
    /// one at the start of the next Run, so a caller may set buildSelection right after asking
    /// for its state (BuildMenuButton does). The machine starts in Idle.
    /// </summary>
    public class PlayerStateMachine
    {
        public PlayerManagerState currentStateName { get; private set; }

        private StateMachineState<PlayerManagerState, PlayerManager> currentState;
        // True from a change until the new state's Invoke has run.
        private bool invokePending = true;

        /// <summary>
        /// Asking for the current state again resets it; a state still waiting for its Invoke
        /// is left to that Invoke.
        /// </summary>
        public void UpdateState(PlayerManagerState newStateName)
        {
            if (newStateName == currentStateName)
            {
                if (!invokePending)
                    currentState.Reset();
            }
            else
            {
                if (!invokePending)
                    currentState.Stop();
                currentStateName = newStateName;
                invokePending = true;
            }
        }

        public void Run()
        {
            // The state object is fetched only here, once every manager and the HUD have woken,
            // because the states read PlayerManager's cursor and toggle when first created.
            if (invokePending)
            {
                invokePending = false;
                currentState = GetState(currentStateName);
                currentState.Invoke();
            }
            currentState.Run();
        }

        /// <summary>
        /// EditRoom and BuildBuilding are entered by nothing and have no state.
        /// </summary>
        private static StateMachineState<PlayerManagerState, PlayerManager> GetState(PlayerManagerState stateName)
        {
            switch (stateName)
            {
                case PlayerManagerState.Idle:
                    return IdleState.Instance;
                case PlayerManagerState.BuildWall:
                    return BuildWallState.Instance;
                case PlayerManagerState.BuildFloor:
                    return BuildFloorState.Instance;
                case PlayerManagerState.BuildRoom:
                    return BuildRoomState.Instance;
                case PlayerManagerState.RoomVisibleIdle:
                    return RoomVisibleIdleState.Instance;
                case PlayerManagerState.BuildStructure:
                    return BuildStructureState.Instance;
                default:
                    throw new System.ArgumentException("No player state for " + stateName);
            }
        }
    }
}
