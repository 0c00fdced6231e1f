/*
 * Base for an NPC's plannable actions: effects and prerequisites are string-to-bool state maps for
 * the GOAP planner, while subclasses supply CalculateContext and the ExecuteActivity coroutine.
 * SuspendAcivity moves the activity out of the NPC's available list for a game-speed-scaled time
 * and back again. The static helpers pick the nearest unreserved target and a walkable cell beside
 * it, returning zeros when none is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class NPCActivity
{
    public NPCActivityName activityName;

    public abstract ContextPoints CalculateContext(Vector3Int npcPosInGrid);

    public Dictionary<string, bool> effects; //predicitons for the outcome of the action
    public Dictionary<string, bool> prerequisities; // what needs to happen BEFORE this action can be performed
    public Vector3Int targetPos;

	public bool executedSuccessfuly; // if action finished with a success(gather) or with a failiure (NPC steals something before action was over)

	public GameObject target; //target of an activity => if for example we are chopping a tree we want reference to it
	public int weight; //  to be used for choosing the right action


	// Reference to parent script
	public NPC NPCScript;

    public abstract IEnumerator ExecuteActivity(Vector3Int targetPos);

    /// <summary>
    /// Raised by InterruptExecution; this class never lowers it again.
    /// </summary>
    public bool interruptExecution = false;
    public NPCActivity(NPC NPCScript)
    {
        effects = new Dictionary<string, bool>();
        prerequisities = new Dictionary<string, bool>();
        target = null;
        this.NPCScript = NPCScript;
    }
    /// <summary>
    /// The Contains check after the wait keeps the activity out of the available list if something
    /// removed it from the suspended list meanwhile; each list change is followed by
    /// UpdateDcitionaries so the planner sees it.
    /// </summary>
    public IEnumerator SuspendAcivity(float time)
    {
        NPCScript.availableActivities.Remove(this);
        NPCScript.suspendedActivities.Add(this);
        NPCScript.GOAPPlannerScript.UpdateDcitionaries();
        yield return NPCScript.StartCoroutine(GameManager.instance.WaitForSecondsWithRespectToGameSpeed(time));
        if (NPCScript.suspendedActivities.Contains(this))
        {
            NPCScript.suspendedActivities.Remove(this);
            NPCScript.availableActivities.Add(this);
            NPCScript.GOAPPlannerScript.UpdateDcitionaries();

        }
    }

    public void InterruptExecution()
    {
        interruptExecution = true;
    }

    public Vector3Int GetTargetPos()
    {
        return targetPos;
    }

	/// <summary>
	/// Repeatedly takes the nearest listed cell that is neither reserved in mapData nor already
	/// rejected, and asks CalculateNPCPosition for a cell beside it; a target with no walkable
	/// neighbour is rejected and the search repeats. Returns a zero pair when no candidate remains
	/// or after the 21st rejection (counter above 20).
	/// </summary>
	public static ContextPoints GetClosestPositionFromList(Vector3Int position, List<Vector3Int> positions)
    {
        List<Vector3Int> usedPositions = new List<Vector3Int>();
        int counter = 0;
        Vector3Int currentClosestPosition = Vector3Int.zero;
        Vector3Int walkingPosition = Vector3Int.zero;
        while (walkingPosition == Vector3Int.zero)
        {

			currentClosestPosition = Vector3Int.zero;
            float dist = Mathf.Infinity;
			foreach (Vector3Int targetPos in positions)
            {
				if (usedPositions.Contains(targetPos))
					continue;

				if (WorldManager.instance.mapData[targetPos.x, targetPos.y].reserved)
                    continue;

                float currentDist = Vector3Int.Distance(position, targetPos);
				if (currentDist < dist)
                {
                    currentClosestPosition = targetPos;
                    dist = currentDist;
                }
            }

            if (currentClosestPosition == Vector3Int.zero)
                return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

            walkingPosition = CalculateNPCPosition(position,currentClosestPosition);
            if (walkingPosition==Vector3Int.zero)
            {
                usedPositions.Add(currentClosestPosition);
                counter++;
                if (counter > 20)
                    return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
            }
            
        }

        


        return new ContextPoints(walkingPosition,currentClosestPosition);
    }

    public static Vector3Int CalculateNPCPosition(Vector3Int startingPos,Vector3Int targetPos)
    {
        Vector3 dir = targetPos - startingPos;
        int xDir = 0;
        int yDir = 0;
        // Deltas are whole numbers, so the 0.25 threshold only splits them into positive (step -1)
        // and zero or negative (step +1); e.g. start (2,5), target (6,5) gives dir (4,0) and a
        // first guess of (5,6).
        if (dir.x < 0.25)
            xDir = 1;
        if (dir.x > 0.25)
            xDir = -1;
        if (dir.y < 0.25)
            yDir = 1;
        if (dir.y > 0.25)
            yDir = -1;

        Vector3Int newTargetPos = new Vector3Int(targetPos.x + xDir, targetPos.y + yDir, 0);
        // A friction of 0 makes the guess unusable; the eight Dictionaries.directions offsets
        // around the target are then tried in order, the first with non-zero friction wins, and
        // zero is returned if none qualifies.
        if (WorldManager.instance.mapData[newTargetPos.x,newTargetPos.y].friction==0)
        {
            newTargetPos = Vector3Int.zero;
            for (int i = 0; i < 8; i++)
            {
                if (WorldManager.instance.mapData[targetPos.x + Dictionaries.directions[i, 0], targetPos.y + Dictionaries.directions[i, 1]].friction != 0)
                {
                    newTargetPos = new Vector3Int(targetPos.x + Dictionaries.directions[i, 0], targetPos.y + Dictionaries.directions[i, 1], 0);
                    break;
                }

            }
        }
        return newTargetPos;
    }
}
