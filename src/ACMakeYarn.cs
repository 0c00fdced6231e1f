/*
 * Spins wool into yarn at the nearest spinning wheel in the family's tailor's workshop zones. It
 * is listed as needing hasWool and as producing hasYarn and produceYarn. CalculateContext finds
 * the wheel, and ExecuteActivity waits out a tailoring-based duration before exchanging resources.
 * An interrupted run neither takes nor gives anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeYarn : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeYarn(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeYarn;
        prerequisities.Add("hasWool", true);
        effects.Add("hasYarn", true);
        effects.Add("produceYarn", true);
        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> possibleSpinningWheelTiles = new List<Vector3Int>();

        foreach (var zone in NPCScript.family.ownedZones)
        {
            if (zone.zoneType.zoneName == ZoneName.TailorsWorkshop)
            {
                if (zone.structures.ContainsKey(StructureName.SpinningWheel))
                {
                    foreach (var s in zone.structures[StructureName.SpinningWheel])
                    {
                        possibleSpinningWheelTiles.Add(s.positionInGrid);
                    }
                }
            }
        }
        // With no spinning wheel in any owned workshop, both points are the zero vector.
        if (possibleSpinningWheelTiles.Count == 0)
        {
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        }
        return GetClosestPositionFromList(start, possibleSpinningWheelTiles);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        float startTimeInSub = 0; //the elapsed time of the task in subjective seconds
        // For example, tailoring level 5 gives (60 - 5) * 60 = 3300 subjective seconds.
        float progressToCompleteSub = (60 - NPCScript.professions [NPCProfessionName.Tailoring].lvl) * 60; // progress bar duration, shortened by profession level

        NPCScript.progressBar.Begin(progressToCompleteSub);

        while (!interruptExecution && !executedSuccessfuly)
        {
              //perform an activity
            startTimeInSub += GameManager.instance.GetGameTimeSecondsDelta();

            if (startTimeInSub >= progressToCompleteSub)
            {
                List<ResourceAmountPair> takeResources = new List<ResourceAmountPair>();
                takeResources.Add(new ResourceAmountPair(ResourceName.Wool, 1));
                // Wool is taken from the player's stock at the end of the run, not at the start,
                // so the whole cost falls on a finished job.
                EconomyManager.instance.SpendPlayerResources(takeResources, NPCScript.transform.position);

                List<ResourceAmountPair> giveResources = new List<ResourceAmountPair>();
                // One wool becomes five yarn.
                giveResources.Add(new ResourceAmountPair(ResourceName.Yarn, 5));
                EconomyManager.instance.GainPlayerResources(giveResources, NPCScript.transform.position, 2);

                executedSuccessfuly = true;
                break;
            }
            yield return null;
        }

        NPCScript.progressBar.End();

        // Cleared so a cancel request does not carry over to the next activity.
        interruptExecution = false;
    }
}
