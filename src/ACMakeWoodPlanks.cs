/*
 * Turns wood from the player's stock into planks at a log in one of the family's royal forest
 * zones. CalculateContext gathers every such log and lets the base class choose the one nearest
 * the NPC. ExecuteActivity is a coroutine that counts game time up to a duration set by foraging
 * level. The job's only cost is the wood taken when the timer ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeWoodPlanks : NPCActivity
{
    private Vector3Int lastPos;
    /// <summary>
    /// Lists no prerequisite, so the wood stock is checked only when the run ends.
    /// </summary>
    public ACMakeWoodPlanks(NPC NPCScript): base(NPCScript)
    {
        activityName = NPCActivityName.MakeWoodPlanks;
        effects.Add("hasWoodPlank", true);
        effects.Add("produceWoodPlanks", true);
        weight = 2;
    }
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> possibleLogTiles = new List<Vector3Int>();

        foreach (var zone in NPCScript.family.ownedZones)
        {
            if (zone.zoneType.zoneName == ZoneName.RoyalForest)
            {
                if (zone.structures.ContainsKey(StructureName.Log))
                {
                    foreach (var s in zone.structures[StructureName.Log])
                    {
                        possibleLogTiles.Add(s.positionInGrid);
                    }
                }
            }
        }
        // With no log in any owned forest, both points are the zero vector.
        if (possibleLogTiles.Count == 0)
        {
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        }
        return GetClosestPositionFromList(start, possibleLogTiles);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        float startTimeInSub = 0; //the elapsed time of the task in subjective seconds
        // Uses the foraging level, the same one tree planting uses. Level 20 gives (60 - 20) * 60
        // = 2400 subjective seconds.
        float progressToCompleteSub = (60 - NPCScript.professions[NPCProfessionName.Foraging].lvl) * 60; // progress bar duration, shortened by profession level

        NPCScript.progressBar.Begin(progressToCompleteSub);

        // Each pass adds one frame of game time before the check, so the frame that crosses the
        // limit pays out at once rather than a frame later.
        while (!interruptExecution && !executedSuccessfuly)
        {
              //perform an activity
            startTimeInSub += GameManager.instance.GetGameTimeSecondsDelta();

            // Wood is spent and planks are given only when time is up, so an interruption costs
            // nothing; with no wood in stock no planks are given and the run fails.
            if (startTimeInSub >= progressToCompleteSub)
            {
                List<ResourceAmountPair> takeResources = new List<ResourceAmountPair>();
                takeResources.Add(new ResourceAmountPair(ResourceName.Wood, 1));
                bool woodSpent = EconomyManager.instance.SpendPlayerResources(takeResources, NPCScript.transform.position);

                List<ResourceAmountPair> giveResources = new List<ResourceAmountPair>();
                // The exchange rate is one wood for three planks.
                giveResources.Add(new ResourceAmountPair(ResourceName.WoodPlank, 3));
                if (woodSpent)
                    EconomyManager.instance.GainPlayerResources(giveResources, NPCScript.transform.position, 2);

                executedSuccessfuly = woodSpent;
                break;
            }
            yield return null;
        }

        NPCScript.progressBar.End();

        // Cleared so a cancel request aimed at this run does not carry over to the next activity.
        interruptExecution = false;
    }
}
