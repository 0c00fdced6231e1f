/*
 * Runs the sword-making job for an NPC, which needs a blunt weapon and adds a sword to the
 * player's stock. CalculateContext picks the nearest work table in the family's blacksmithery
 * zones. ExecuteActivity is a coroutine that then works there for a time set by blacksmithing
 * level before granting the sword. The flags executedSuccessfuly and interruptExecution, inherited
 * from NPCActivity, hold the outcome and stop a run early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeSword : NPCActivity
{
    private Vector3Int lastPos;
    /// <summary>
    /// The prerequisite key hasBluntWeapon is also the NPCStates key the run sets to false once the
    /// sword is made.
    /// </summary>
    public ACMakeSword(NPC NPCScript): base(NPCScript)
    {
        activityName = NPCActivityName.MakeSword;
        prerequisities.Add("hasBluntWeapon", true);
        effects.Add("hasSword", true);
        effects.Add("produceSword", true);
        weight = 2;
    }
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> possibleSwordMakingTiles = new List<Vector3Int>();

        foreach (var zone in NPCScript.family.ownedZones)
        {
            if (zone.zoneType.zoneName == ZoneName.Blacksmithery)
            {
                if (zone.structures.ContainsKey(StructureName.WorkTable))
                {
                    foreach(var s in zone.structures[StructureName.WorkTable])
                    {
                        possibleSwordMakingTiles.Add(s.positionInGrid);
                    }
                }
            }
        }
        // With no work table, both points are the zero vector, the same value ACSleep treats as no
        // target found.
        if (possibleSwordMakingTiles.Count == 0)
        {
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        }
        return GetClosestPositionFromList(start, possibleSwordMakingTiles);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        float startTimeInSub = 0; //the elapsed time of the task in subjective seconds
        // For example, level 10 gives (60 - 10) * 60 = 3000 subjective seconds. At level 60 or
        // above the value is zero or negative, so the first frame completes the job.
        float progressToCompleteSub = (60 - NPCScript.professions[NPCProfessionName.Blacksmithing].lvl) * 60; // progress bar duration, shortened by profession level

        NPCScript.progressBar.Begin(progressToCompleteSub);

        SoundManager.instance.PlaySFX(SFXName.Bash);

        // An interruption leaves the loop with executedSuccessfuly false, no weapon consumed and
        // no sword given.
        while (!interruptExecution && !executedSuccessfuly)
        {
              //perform an activity
            startTimeInSub += GameManager.instance.GetGameTimeSecondsDelta();

            if (startTimeInSub >= progressToCompleteSub)
            {
                // The blunt weapon is consumed only in the NPC's own state. The sword goes to the
                // player's stock at the NPC's position.
                NPCScript.NPCStates["hasBluntWeapon"] = false;

                List<ResourceAmountPair> giveResources = new List<ResourceAmountPair>();
                giveResources.Add(new ResourceAmountPair(ResourceName.Sword, 1));
                EconomyManager.instance.GainPlayerResources(giveResources, NPCScript.transform.position, 1);

                executedSuccessfuly = true;
                break;
            }
            yield return null;
        }

        NPCScript.progressBar.End();

        // Cleared after the run so a cancel request does not stop the next activity at once.
        interruptExecution = false;
    }
}
