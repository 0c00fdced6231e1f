/*
 * Runs one NPC that picks goals by priority, asks a GOAP planner for a list of activities, then
 * walks to and performs each activity in turn. Awake builds the empty collections and stats and
 * deactivates the object. SetupVisuals must run before Spawn, because Spawn's first
 * UpdateAnimationState call uses the five animators that SetupVisuals creates. Spawn places the
 * NPC, seeds its states, activities and goals, and starts the PickGoal coroutine. PickGoal,
 * ExecutePlan and ReachActivityContext coordinate through the interruptCurrentPlan and
 * interruptCurrentPath flags, while ReachActivityContext hands cells one at a time to FixedUpdate
 * through targetWalkingToPosition and walking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class NPC : MonoBehaviour
{
    //npc creation data 
    public int id;
    public string firstName;
    public int age;
    public bool alive;
    public int yearOfDeath;
    public NPCSkinColor skinColor;
    public NPCAgeGroup ageType;
    public NPCSocialType socialType;
    public NPCPersonalityType personalityType;
    public NPCGender gender;
    /// <summary>
    /// Keys are what AddActivity checks against an activity's required professions;
    /// GetKnownProfessions returns them.
    /// </summary>
    public Dictionary<NPCProfessionName, NPCProfession> professions;

    public Inventory inventory;
    public NPCEquipment equipment;

    //npc family data
    public NPCLineage lineage;
    public NPCFamily family;
    public bool directLineageMember;
    public NPC mom;
    public NPC dad;
    public NPC partner;
    public List<NPC> children;
    public List<NPC> siblings;

    //stats
    public int MOOD;
    public int STR;
    public int INT;
    public int CHAR;

    /// <summary>
    /// Holds one entry per NPCStatName, created in Awake; OnMinuteTick keeps Hunger at or below 1
    /// and Energy at or above 0.
    /// </summary>
    public Dictionary<NPCStatName, float> stats;
    public Dictionary<NPCPerkName, bool> perks;

    public SpeechBubble speechBubble;
    public ProgressBar progressBar;

    public GOAPPlanner GOAPPlannerScript;

    /// <summary>
    /// These are the activities the GOAP planner may use; UpdateDcitionaries is called after this
    /// list changes.
    /// </summary>
    public List<NPCActivity> availableActivities;
    /// <summary>
    /// Only RemoveActivity reads this list in this class, searching it when the activity is no
    /// longer in availableActivities.
    /// </summary>
    public List<NPCActivity> suspendedActivities;
    public List<NPCGoal> availableGoals;

    //keep track for how many objects an activity is available that the npc can have access to
    public Dictionary<NPCActivityName, int> activitySourceCounter;

    /// <summary>
    /// Keys are string state names seeded by InitializeStateValues when the NPC spawns.
    /// </summary>
    public Dictionary<string, bool> NPCStates;

    /// <summary>
    /// Update recomputes this every frame from the transform, so pathfinding always starts from the
    /// cell the NPC actually stands in.
    /// </summary>
    public Vector3Int currentPositionInGrid;

    /// <summary>
    /// NonSerialized keeps Unity from overwriting this initializer with a saved inspector value.
    /// </summary>
    [System.NonSerialized]
    public float movementSpeed = NPC_GLOBALS.STANDARD_MOVEMENT_SPEED;
    [System.NonSerialized]
    public int sizeRadius = NPC_GLOBALS.STANDARD_SIZE_RADIUS;
    /// <summary>
    /// When set, the loops in ExecutePlan and ReachActivityContext stop. Only the end of
    /// ExecutePlan clears it, and PickGoal waits for that before starting a new plan.
    /// </summary>
    bool interruptCurrentPlan = false;
    /// <summary>
    /// When set, ReachActivityContext stops feeding cells from its current path and requests a new
    /// path from wherever the NPC now stands.
    /// </summary>
    bool interruptCurrentPath = false;

    /// <summary>
    /// This queue is rebuilt on every PickGoal pass, and its element [0] is taken as the goal to
    /// pursue.
    /// </summary>
    private PriorityQueue<NPCGoal> goalQueue;
    private NPCGoal currentGoal = null;
    /// <summary>
    /// Holds the target object cell and the cell the NPC must stand on; Vector3Int.zero in either
    /// means "none". It is kept between activities so the earlier reservation can be freed.
    /// </summary>
    private ContextPoints currentActivityContextPoints;
    private NPCActivity currentActivity = null;
    /// <summary>
    /// This is the local centre of the single cell FixedUpdate is currently steering toward.
    /// </summary>
    private Vector3 targetWalkingToPosition;

    /// <summary>
    /// Works as a handshake flag: ReachActivityContext sets it after choosing a cell, and
    /// FixedUpdate clears it on arrival.
    /// </summary>
    private bool walking = false;

    private Rigidbody2D rigidbody;
    
    private SpritesheetAnimator hairAnimator;
    private SpritesheetAnimator bodyAnimator;
    private SpritesheetAnimator clothesAnimator;
    private SpritesheetAnimator beardAnimator;
    private SpritesheetAnimator headAnimator;
    private NPCAnimStates currentAnimationState;
    /// <summary>
    /// Stores the cell of the door this NPC opened, with Vector3Int.zero meaning no door is open.
    /// </summary>
    private Vector3Int openedDoorsPosition = Vector3Int.zero;

    /// <summary>
    /// SetupVisuals sets this value; the portrait getters read the first idle-front frames from it.
    /// </summary>
    private NPCAnimStruct NPCAnimStruct;

    private bool headSlotOn;
    void Awake()
    {
        availableActivities = new List<NPCActivity>();
        suspendedActivities = new List<NPCActivity>();
        activitySourceCounter = new Dictionary<NPCActivityName, int>();
        NPCStates = new Dictionary<string, bool>();
        goalQueue = new PriorityQueue<NPCGoal>();
        currentPositionInGrid = new Vector3Int(0, 0, 0);
        availableGoals = new List<NPCGoal>();
        professions = new Dictionary<NPCProfessionName, NPCProfession>();

        inventory = EconomyManager.instance.CreateInventory(InventoryType.NPC);

        rigidbody = GetComponent<Rigidbody2D>();

        //NPC "AI loop tick"
        GameManager.instance.onMinuteTick.AddListener(OnMinuteTick);

        //set perks
        perks = new Dictionary<NPCPerkName, bool>();

        //set stats
        stats = new Dictionary<NPCStatName, float>();
        // Every enum value gets an entry, so indexing stats by any name never misses a key. All
        // start at 0, then Energy is set to full (1) and Hunger to empty (0).
        foreach (NPCStatName stat in System.Enum.GetValues(typeof(NPCStatName)))
        {
            stats.Add(stat, 0.0f);
        }
        stats[NPCStatName.Energy] = 1;
        stats[NPCStatName.Hunger] = 0;

        // The object stays inactive until Spawn enables it, so no Update or FixedUpdate runs
        // before a grid position is set.
        gameObject.SetActive(false);

        if (GOAPPlannerScript == null)
        {
            throw new System.Exception("NPC must have GOAPPlanner attached");
        }
    }

    /// <summary>
    /// Counts how many sources offer an activity. The first call creates the activity instance;
    /// later calls only raise the count. For example, two calls give a count of 2, and the activity
    /// survives one RemoveActivity. The method returns without counting if any required profession
    /// is missing; a null list means nothing is required.
    /// </summary>
    public void AddActivity(NPCActivityName activity)
    {
        List<NPCProfessionName> requiredProfessions = NPCActivityFactory.GetActivityRequiredProfessions(activity);

        if (requiredProfessions != null)
        {
            foreach (NPCProfessionName requiredProfession in requiredProfessions)
            {
                if (!professions.ContainsKey(requiredProfession)) return;
            }
        }

        if (activitySourceCounter.ContainsKey(activity))
        {
            activitySourceCounter[activity]++;
        }
        else
        {
            activitySourceCounter.Add(activity, 1);
            availableActivities.Add(NPCActivityFactory.CreateNewActivity(activity, this));
            // The planner's dictionaries are rebuilt only when the activity list actually changes,
            // not on every count increment.
            GOAPPlannerScript.UpdateDcitionaries();
        }
    }

    /// <summary>
    /// Lowers the source count for an activity and removes the activity only when the count reaches
    /// zero; a name with no count is ignored. For example, a count of 2 becomes 1 and nothing else
    /// happens.
    /// </summary>
    public void RemoveActivity(NPCActivityName activityName)
    {
        bool found = false;
        if (activitySourceCounter.ContainsKey(activityName))
        {
            activitySourceCounter[activityName]--;
            if (activitySourceCounter[activityName] == 0)
            {
                for (int i = 0; i < availableActivities.Count; i++)
                {
                    if (availableActivities[i].activityName == activityName)
                    {
                        // Removing the running activity sets both interrupts, so the current walk
                        // and plan unwind instead of continuing with an activity that no longer
                        // exists.
                        if (currentActivity == availableActivities[i])
                        {
                            interruptCurrentPlan = true;
                            interruptCurrentPath = true;
                        }

                        availableActivities.RemoveAt(i);
                        GOAPPlannerScript.UpdateDcitionaries();
                        found = true;
                        break;
                    }
                }
                // If the activity is not in the available list, it is searched for among the
                // suspended ones. The planner is not updated in that case.
                if (!found)
                {
                    for (int i = 0; i < suspendedActivities.Count; i++)
                    {
                        if (suspendedActivities[i].activityName == activityName)
                        {
                            suspendedActivities.RemoveAt(i);
                            break;
                        }
                    }
                }
                activitySourceCounter.Remove(activityName);
            }
        }
    }

    public NPCGoalName GetCurrentGoalName()
    {
        if (currentGoal != null)
            return currentGoal.goalName;
        else
            return NPCGoalName.None;
    }

    public NPCActivityName GetCurrentActivityName()
    {
        if (currentActivity != null)
            return currentActivity.activityName;
        else
            return NPCActivityName.None;
    }


    /// <summary>
    /// A goal that Contains already finds is ignored, so the same goal is never queued twice.
    /// </summary>
    public void AddGoal(NPCGoal goal)
    {
        if (!availableGoals.Contains(goal))
            availableGoals.Add(goal);
    }

    /// <summary>
    /// Removing the goal currently being executed sets both interrupts, so ExecutePlan stops and
    /// PickGoal can choose again.
    /// </summary>
    public void RemoveGoal(NPCGoal goal)
    {
        if (availableGoals.Contains(goal))
        {
            if (currentGoal == goal)
            {
                interruptCurrentPlan = true;
                interruptCurrentPath = true;
            }
            availableGoals.Remove(goal);
        }
    }

    public void AddProfession(NPCProfession profession)
    {
        
    }

    /// <summary>
    /// Returns a new list of the profession keys, so callers can change it without touching the
    /// dictionary.
    /// </summary>
    public List<NPCProfessionName> GetKnownProfessions()
    {
        List<NPCProfessionName> temp = new List<NPCProfessionName>();
        foreach(KeyValuePair<NPCProfessionName, NPCProfession> pair in professions)
        {
            temp.Add(pair.Key);
        }
        return temp;
    }

    /// <summary>
    /// Copies the first idle-front body frame into a UI Image for a portrait. It returns false and
    /// leaves the image untouched when there is no body collection.
    /// </summary>
    public bool GetBodySpriteAsImage(Image image)
    {
        if (NPCAnimStruct.body != null)
        {
            image.sprite = NPCAnimStruct.body.animationClips[NPCAnimStates.IdleFront.ToString()].keyFrames[0];
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Works like the body getter but also tints the image with hairColor; the beard getter shares
    /// that same colour.
    /// </summary>
    public bool GetHairSpriteAsImage(Image image)
    {
        if (NPCAnimStruct.hair != null)
        {
            image.sprite = NPCAnimStruct.hair.animationClips[NPCAnimStates.IdleFront.ToString()].keyFrames[0];
            image.color = NPCAnimStruct.hairColor;
            return true;
        }
        else
            return false;
    }

    public bool GetBeardSpriteAsImage(Image image)
    {
        if (NPCAnimStruct.beard != null)
        {
            image.sprite = NPCAnimStruct.beard.animationClips[NPCAnimStates.IdleFront.ToString()].keyFrames[0];
            image.color = NPCAnimStruct.hairColor;
            return true;
        }
        else
            return false;
    }

    public bool GetClothesSpriteAsImage(Image image)
    {
        if (NPCAnimStruct.clothes != null)
        {
            image.sprite = NPCAnimStruct.clothes.animationClips[NPCAnimStates.IdleFront.ToString()].keyFrames[0];
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// This getter is gated by headSlotOn rather than a null check. It also sets the matching mask
    /// frame into the second image.
    /// </summary>
    public bool GetHeadSpriteAsImage(Image image, Image mask)
    {
        if (headSlotOn)
        {
            image.sprite = NPCAnimStruct.head.animationClips[NPCAnimStates.IdleFront.ToString()].keyFrames[0];
            mask.sprite = NPCAnimStruct.head.animationClips[NPCAnimStates.IdleFront.ToString()].keyFramesMask[0];
            return true;
        }
        else
            return false;
    }

    public void SetupVisuals(NPCAnimStruct NPCAnimStruct, bool headSlotOn)
    {
        this.NPCAnimStruct = NPCAnimStruct;

        // All five renderers share the same layer and sorting order, so these small z offsets
        // stack them. The head sits in front at z -0.00005, then beard, hair and clothes, with the
        // body behind at z -0.00001.
        headAnimator = SetupAnimationControllers(NPCAnimStruct.head, 0.00005f, Color.white, "Head Gear");
        beardAnimator = SetupAnimationControllers(NPCAnimStruct.beard, 0.00004f, NPCAnimStruct.hairColor, "Beard");
        hairAnimator = SetupAnimationControllers(NPCAnimStruct.hair, 0.00003f, NPCAnimStruct.hairColor, "Hair");
        clothesAnimator = SetupAnimationControllers(NPCAnimStruct.clothes, 0.00002f, Color.white, "Clothes");
        bodyAnimator = SetupAnimationControllers(NPCAnimStruct.body, 0.00001f, Color.white, "Body");

        // The inverse is stored so that ToggleHeadSlot flips it back and applies the requested
        // look. For example, passing true stores false, so the toggle shows the head gear, masks
        // the hair and ends with true.
        this.headSlotOn = !headSlotOn;
        ToggleHeadSlot();
    }

    /// <summary>
    /// Spawn is meant to run once, because a second call would throw on the duplicate NPCStates
    /// keys. The object is activated before StartCoroutine because Unity cannot start coroutines on
    /// an inactive GameObject.
    /// </summary>
    public void Spawn(Vector3Int positionInGrid)
    {
        SetPositionByGrid(positionInGrid);
        gameObject.SetActive(true);
        UpdateAnimationState(NPCAnimStates.IdleFront);

        InitializeStateValues();
        InitializeAvailableActivities();
        InitializeAvailableGoals();

        GOAPPlannerScript.UpdateDcitionaries();

        EventManager.StartListening(EventName.WorldHasChanged, WorldHasChangedListener);

        StartCoroutine(PickGoal());
    }

    /// <summary>
    /// A world change drops only the current path; the plan itself continues and the path is
    /// requested again.
    /// </summary>
    private void WorldHasChangedListener()
    {
        interruptCurrentPath = true;
    }

    /// <summary>
    /// Creates a child object with a SpriteRenderer and an animator. A null collection still
    /// returns an animator, but on an inactive child, so callers such as UpdateAnimationState need
    /// no null checks.
    /// </summary>
    private SpritesheetAnimator SetupAnimationControllers(AnimationCollection animationCollection, float zOrder, Color color, string name)
    {
        GameObject newObj = new GameObject(name);
        newObj.transform.parent = this.transform;
        newObj.transform.localPosition = new Vector3(0, 0, -zOrder);
        SpriteRenderer renderer = newObj.AddComponent<SpriteRenderer>();
        renderer.sortingLayerName = "Content";
        renderer.sortingOrder = 3;
        renderer.color = color;
        SpritesheetAnimator sheetAnimator = newObj.AddComponent<SpritesheetAnimator>();
        sheetAnimator.spriteRenderer = renderer;
        if (animationCollection == null)
        {
            sheetAnimator.gameObject.SetActive(false);
            return sheetAnimator;
        }
        else
        {
            sheetAnimator.SetAnimationCollection(animationCollection);
            return sheetAnimator;
        }
    }

    /// <summary>
    /// Animators are changed only when the state differs, so the per-frame calls from Update reach
    /// them only on an actual change.
    /// </summary>
    public void UpdateAnimationState(NPCAnimStates newState)
    {
        if (newState != currentAnimationState)
        {
            currentAnimationState = newState;
            hairAnimator.SetState(newState.ToString());
            clothesAnimator.SetState(newState.ToString());
            bodyAnimator.SetState(newState.ToString());
            beardAnimator.SetState(newState.ToString());
            headAnimator.SetState(newState.ToString());
        }
    }

    /// <summary>
    /// When head gear is shown, the hair and any active beard render only inside the sprite mask.
    /// The flag is flipped at the end, so each call reverses the previous look.
    /// </summary>
    public void ToggleHeadSlot()
    {
        if (headSlotOn)
        {
            hairAnimator.spriteRenderer.maskInteraction = SpriteMaskInteraction.None;
            if (beardAnimator.gameObject.activeSelf)
                beardAnimator.spriteRenderer.maskInteraction = SpriteMaskInteraction.None;
            headAnimator.gameObject.SetActive(false);
        }
        else
        {
            hairAnimator.spriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            if (beardAnimator.gameObject.activeSelf)
                beardAnimator.spriteRenderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            headAnimator.gameObject.SetActive(true);
        }
        headSlotOn = !headSlotOn;
    }


    void SetPositionByGrid(Vector3Int posInGrid)
    {
        currentPositionInGrid = posInGrid;
        // Snaps the NPC to the centre of the given cell.
        transform.position = WorldManager.instance.worldGrid.GetCellCenterLocal(posInGrid);
    }

    void InitializeStateValues()
    {
        NPCStates.Add("isBored", true);
        NPCStates.Add("isHungry", true);
        
        NPCStates.Add("isTired", true);

        NPCStates.Add("hasHeatedSteelRod", false);

        NPCStates.Add("hasHeatedSteelIngot", false);
        NPCStates.Add("hasSmithedSteelIngot", false);

        NPCStates.Add("hasSmithedSteelPlate", false);
        NPCStates.Add("hasSmithedSteelRod", false);

        NPCStates.Add("hasCooledSteelIngot", false);
        NPCStates.Add("hasCooledSteelRod", false);

        NPCStates.Add("hasWater", false);
        NPCStates.Add("hasHotWater", false);
        NPCStates.Add("hasIronBloom", false);
        NPCStates.Add("hasDough", false);

        NPCStates.Add("hasBluntWeapon", false);
    }

    /// <summary>
    /// These activities bypass activitySourceCounter, so RemoveActivity finds no count for them and
    /// leaves them in place unless AddActivity has since counted the same name.
    /// </summary>
    void InitializeAvailableActivities()
    {
        availableActivities.Add(new ACWalkToRandomPosition(this));
        availableActivities.Add(new ACEat(this));
        availableActivities.Add(new ACSleep(this));
    }

    void InitializeAvailableGoals()
    {
        availableGoals.Add(new GLoseBoredom(this));
        availableGoals.Add(new GRemoveHunger(this));
        availableGoals.Add(new GGainEnergy(this));
    }

    /// <summary>
    /// Recomputes every goal's priority on each pass. The running goal, other than LoseBoredom,
    /// gets CURRENT_GOAL_BONUS so a slightly higher rival does not replace it. A bonused priority
    /// below 0 becomes -1, and only exactly -1 is left out of the queue.
    /// </summary>
    private void ConstructGoalQueue()
    {
        goalQueue.Clear();
        foreach (NPCGoal goal in availableGoals)
        {
            goal.CalculatePriority(goal == currentGoal);
            if (goal == currentGoal && goal.goalName != NPCGoalName.LoseBoredom)
            {
                goal.priority += NPC_GLOBALS.CURRENT_GOAL_BONUS;
                if (goal.priority < 0)
                    goal.priority = -1;
            }
            if (goal.priority != -1)
            {
                goalQueue.Push(goal);
            }
        }
    }

    /// <summary>
    /// Repeats forever, once every two seconds scaled by game speed. If the top goal is already
    /// current, nothing changes. Otherwise the method plans for it; on success it interrupts the
    /// old plan and starts ExecutePlan without yielding to it. Goals with no plan are popped, and
    /// the next goal is tried.
    /// </summary>
    public IEnumerator PickGoal()
    {
        while (true)
        {
            ConstructGoalQueue();
            while (goalQueue.Count != 0)
            {
                //if goal that is supposed to be executed isn't current goal
                //create new plan
                if (goalQueue[0] != currentGoal)
                {
                    List<NPCActivity> plan = GOAPPlannerScript.ConstructPlan(goalQueue[0].goalStates);
                    if (plan != null)
                    {
                        if(currentGoal != null)
                        {
                            interruptCurrentPlan = true;
                            if (currentActivity != null)
                            {
                                // Interrupting the running activity lets its ExecuteActivity
                                // coroutine return, so ExecutePlan can reach its end and clear the
                                // flag.
                                currentActivity.InterruptExecution();
                            }
                        }
                        while (interruptCurrentPlan) yield return 0;
                        // The flag is cleared only at the end of ExecutePlan, so the wait above
                        // ends once the old plan has fully unwound.
                        StartCoroutine(ExecutePlan(goalQueue[0], plan));
                        break;
                    }
                    //plan  not found
                    else
                    {
                        //signalize that this goal has no valid plan
                        goalQueue.Pop();
                        // When every queued goal lacks a plan, the method falls through to the
                        // two-second wait and rebuilds the queue.
                        if (goalQueue.Count == 0) break;
                        yield return 0;
                    }
                }
                else
                    break;
            }
            yield return StartCoroutine(GameManager.instance.WaitForSecondsWithRespectToGameSpeed(2.0f));
        }
    }

    /// <summary>
    /// Consumes the plan from the front and retries each activity until it reports success or the
    /// plan is interrupted. Clearing interruptCurrentPlan at the end is what releases PickGoal's
    /// wait.
    /// </summary>
    public IEnumerator ExecutePlan(NPCGoal goal, List<NPCActivity> plan)
    {
        currentGoal = goal;
        goal.BeginExecution();

        while (plan.Count != 0 && !interruptCurrentPlan)
        {
            NPCActivity activity = plan[0];
            plan.RemoveAt(0);

            while (!interruptCurrentPlan && !activity.executedSuccessfuly)
            {
                // ReachActivityContext can itself set interruptCurrentPlan, for example when there
                // is no context or pathfinding fails. The flag is therefore checked again before
                // the activity runs.
                yield return StartCoroutine(ReachActivityContext(activity));
                currentActivity = activity;
                if (!interruptCurrentPlan)
                    yield return StartCoroutine(activity.ExecuteActivity(currentActivityContextPoints.targetObjectPosition));
            }

            // After each activity the target cell's reservation is released and the context reset,
            // so the next activity starts with no stale target.
            if(currentActivityContextPoints.targetObjectPosition != Vector3Int.zero)
            {
                WorldManager.instance.mapData[currentActivityContextPoints.targetObjectPosition.x, currentActivityContextPoints.targetObjectPosition.y].reserved = false;
                currentActivityContextPoints.targetObjectPosition = Vector3Int.zero;
                currentActivityContextPoints.targetNPCPosition = Vector3Int.zero;
            }
            // The success flag is reset because the same activity object can be planned and run
            // again later.
            activity.executedSuccessfuly = false;
            currentActivity = null;
        }
        goal.EndExecution();
        currentGoal = null;
        interruptCurrentPlan = false;
    }

    public IEnumerator ReachActivityContext(NPCActivity activity)
    {
        // A zero target position counts as no context available: the activity is suspended for a
        // while and the whole plan is dropped.
        // The target of a failed earlier try stays reserved while the next one is picked, so the
        // retry goes elsewhere; then it is freed for the others.
        Vector3Int earlierTarget = currentActivityContextPoints.targetObjectPosition;
        // Context is computed from the cell the NPC currently occupies.
        currentActivityContextPoints = activity.CalculateContext(currentPositionInGrid);
        if (earlierTarget != Vector3Int.zero)
            WorldManager.instance.mapData[earlierTarget.x, earlierTarget.y].reserved = false;
        if (currentActivityContextPoints.targetObjectPosition == Vector3Int.zero || currentActivityContextPoints.targetNPCPosition == Vector3Int.zero)
        {
            StartCoroutine(activity.SuspendAcivity(NPC_GLOBALS.SUSPEND_UNAVAILABLE_ACTIVITY_TIME));
            interruptCurrentPlan = true;
            yield break;
        }

        // The target object cell stays reserved until ExecutePlan or the next call of this method
        // frees it.
        WorldManager.instance.mapData[currentActivityContextPoints.targetObjectPosition.x, currentActivityContextPoints.targetObjectPosition.y].reserved = true;

        // Walking is skipped when the NPC already stands on the required cell.
        if (currentActivityContextPoints.targetNPCPosition != currentPositionInGrid)
        {
            // Any path interrupt raised before this walk began is stale, so it is cleared here.
            interruptCurrentPath = false;

            bool reachedGoal = false;
            List<PathFinderFast.PathFinderNode> path = null;
            int numOfTries = 0;
            while (!reachedGoal && !interruptCurrentPlan)
            {
                while (path == null && !interruptCurrentPlan)
                {
                    // If no path is ready, FindPath is started separately and the loop waits
                    // FIND_PATH_FAIL_WAIT_TIME before asking again. The eleventh failure makes
                    // numOfTries 11, which exceeds 10 and interrupts the plan.
                    path = NPCManager.instance.pathFinderScript.TryToGetPath(currentPositionInGrid, currentActivityContextPoints.targetNPCPosition);
                    if (path == null)
                    {
                        StartCoroutine(NPCManager.instance.pathFinderScript.FindPath(currentPositionInGrid, currentActivityContextPoints.targetNPCPosition));
                        numOfTries++;
                        yield return StartCoroutine(GameManager.instance.WaitForSecondsWithRespectToGameSpeed(NPC_GLOBALS.FIND_PATH_FAIL_WAIT_TIME));
                    }
                    if (numOfTries > 10)
                    {
                        interruptCurrentPlan = true;
                    }
                }

                if (path != null)
                {
                    // A new cell is handed over only when FixedUpdate has cleared walking, so the
                    // NPC always moves one cell at a time.
                    while (path.Count != 0 && !interruptCurrentPlan && !interruptCurrentPath)
                    {
                        if (!walking)
                        {
                            targetWalkingToPosition = WorldManager.instance.worldGrid.GetCellCenterLocal(path[0].location);
                            path.RemoveAt(0);
                            walking = true;
                        }
                        yield return 0;
                    }
                    // A path interrupt ends only this path. After the current step finishes, a
                    // non-empty path is discarded and a fresh one is requested from the new cell.
                    interruptCurrentPath = false;
                    while (walking)
                    {
                        yield return 0;
                    }

                    // On arrival the NPC turns toward the object; only straight-line offsets
                    // change the facing. For example, an NPC at (4,3) with the object at (5,3)
                    // gets WalkRight, which Update turns into IdleRight on the next frame.
                    if (path.Count == 0)
                    {
                        reachedGoal = true;
                        Vector3 direction = (currentActivityContextPoints.targetObjectPosition - currentPositionInGrid);
                        if (direction.x > 0 && direction.y == 0)
                            UpdateAnimationState(NPCAnimStates.WalkRight);
                        else if (direction.x < 0 && direction.y == 0)
                            UpdateAnimationState(NPCAnimStates.WalkLeft);
                        else if (direction.x == 0 && direction.y > 0)
                            UpdateAnimationState(NPCAnimStates.WalkBack);
                        else if (direction.x == 0 && direction.y < 0)
                            UpdateAnimationState(NPCAnimStates.WalkFront);


                    }
                    path = null;
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Sets z to 0.001 × y, so an NPC lower on screen gets a smaller z. For example, y = 10
        // gives z = 0.01.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0.001f * transform.position.y);
        Vector2 distance = new Vector2();
        if (walking)
        {
            distance.x = targetWalkingToPosition.x - transform.position.x;
            distance.y = targetWalkingToPosition.y - transform.position.y;
            // Inside the threshold the NPC snaps to the cell centre, stops and clears walking,
            // which is the signal ReachActivityContext waits for.
            if (distance.magnitude < NPC_GLOBALS.TARGET_REACHED_THRESHOLD)
            {
                transform.position = new Vector3(targetWalkingToPosition.x, targetWalkingToPosition.y, transform.position.z);
                rigidbody.velocity = Vector2.zero;
                walking = false;
            }
            else
            {
                // Direction is normalised so speed does not depend on distance, then scaled by
                // movementSpeed and the game speed.
                Vector2 velocity = distance.normalized * movementSpeed * GameManager.instance.gameSpeedMultiplier;
                rigidbody.velocity = velocity;
            }
        }
    }

    public void OnMinuteTick(int minutes, int minutesPassed)
    {
        if (currentGoal != null)
        {
            // Random.Range with integers excludes the upper bound, so each tick has a 1 in 60
            // chance of showing the current goal's icon.
            if (Random.Range(0, 60) == 0)
                speechBubble.OpenForATime(20 * 60, currentGoal.speechBubbleIcon);

        }
        bool isAwake = true;

        float timeTillStarving = 12 * 60;
        float timeTillFullEnergyDepletion = 18 * 60;

        if (currentActivity != null)
        {
            if (currentActivity.activityName == NPCActivityName.Sleep)
                isAwake = false;
        }

        // While awake, hunger rises by 1/1440 per minute, reaching full after 1440 minutes. Energy
        // falls by 1/1080 per minute, so 1 empties in 1080 minutes. While sleeping, hunger rises
        // twice as fast (1/720) and energy is not changed here.
        if (isAwake)
        {
            stats[NPCStatName.Hunger] += minutesPassed * (1f / timeTillStarving / 2);
            stats[NPCStatName.Energy] -= minutesPassed * (1f / timeTillFullEnergyDepletion);
            if (stats[NPCStatName.Energy] < 0f)
                stats[NPCStatName.Energy] = 0f;
        }
        else
        {
            stats[NPCStatName.Hunger] += minutesPassed * (1f / timeTillStarving);
            
        }

        // Hunger is capped at 1 so the stat stays within the 0 to 1 range used by the goals.
        if (stats[NPCStatName.Hunger] > 1f)
            stats[NPCStatName.Hunger] = 1f;

    }

    private void Update()
    {
        currentPositionInGrid = WorldManager.instance.worldGrid.WorldToCell(transform.position);

        // Door handling runs only when the cell changes: any door opened earlier is closed, then a
        // door on the new cell is opened. Cell (0,0) doubles as "no door".
        if(openedDoorsPosition != currentPositionInGrid)
        {
            if (openedDoorsPosition != Vector3Int.zero)
            {

                (WorldManager.instance.mapData[openedDoorsPosition.x, openedDoorsPosition.y].structureScript.structureBehavior as StructureBehavior.DoorBehavior).Open(false);
                SoundManager.instance.PlaySFX(SFXName.DoorClose);
                openedDoorsPosition = Vector3Int.zero;
            }

            if (WorldManager.instance.mapData[currentPositionInGrid.x, currentPositionInGrid.y].structureScript != null)
            {
                StructureBehavior.DoorBehavior behavior = WorldManager.instance.mapData[currentPositionInGrid.x, currentPositionInGrid.y].structureScript.structureBehavior as StructureBehavior.DoorBehavior;

                if (behavior != null)
                {
                    behavior.Open(true);
                    SoundManager.instance.PlaySFX(SFXName.DoorOpen);
                    openedDoorsPosition = currentPositionInGrid;
                }
            }
        }

        if (walking)
        {
            Vector2 distance = new Vector2();
            distance.x = targetWalkingToPosition.x - transform.position.x;
            distance.y = targetWalkingToPosition.y - transform.position.y;

            // The horizontal direction wins whenever there is any x difference; the vertical
            // direction decides only when x is exactly equal.
            if (distance.x > 0)
                UpdateAnimationState(NPCAnimStates.WalkRight);
            else if (distance.x < 0)
                UpdateAnimationState(NPCAnimStates.WalkLeft);
            else if (distance.y > 0)
                UpdateAnimationState(NPCAnimStates.WalkBack);
            else if (distance.y < 0)
                UpdateAnimationState(NPCAnimStates.WalkFront);
        }
        else
        {
            // When a walk ends, the matching idle pose is chosen, so the NPC keeps facing the way
            // it was moving.
            if (currentAnimationState == NPCAnimStates.WalkRight)
                UpdateAnimationState(NPCAnimStates.IdleRight);
            else if (currentAnimationState == NPCAnimStates.WalkLeft)
                UpdateAnimationState(NPCAnimStates.IdleLeft);
            else if (currentAnimationState == NPCAnimStates.WalkBack)
                UpdateAnimationState(NPCAnimStates.IdleBack);
            else if (currentAnimationState == NPCAnimStates.WalkFront)
                UpdateAnimationState(NPCAnimStates.IdleFront);
        }
    }

}
