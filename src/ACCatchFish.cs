/*
 * Fishing activity for an NPC. The constructor declares the "hasFish" and "produceFish" effects.
 * CalculateContext looks for a fishing spot in the family's FishingPool zones. ExecuteActivity
 * runs as a coroutine that adds up game time until the work is done and then may add one fish to
 * the player's resources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACCatchFish : NPCActivity
{
    Vector3Int lastPos;

    public ACCatchFish(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.CatchFish;
        effects.Add("hasFish", true);
        effects.Add("produceFish", true);

        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> positions = new List<Vector3Int>();

        // Gathers the grid position of every FishingSpot across the owned zones of type
        // FishingPool. Zones without that structure key are skipped rather than indexed, so the
        // dictionary lookup cannot throw.
        foreach (var item in NPCScript.family.ownedZones)
        {
            if (item.zoneType.zoneName == ZoneName.FishingPool)
            {
                if (item.structures.ContainsKey(StructureName.FishingSpot))
                {
                    foreach (Structure spot in item.structures[StructureName.FishingSpot])
                    {
                        positions.Add(spot.positionInGrid);
                    }
                }
            }
        }
        // When no spot exists, both context points are zero vectors.
        if (positions.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        return GetClosestPositionFromList(start, positions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float timePassed = 0;
        // Each Fishing level takes one game minute off a 60-minute job. For example, level 5 gives
        // (60 - 5) * 60 = 3300 game seconds.
        float timeToDo = (60 - NPCScript.professions[NPCProfessionName.Fishing].lvl) * 60;

        NPCScript.progressBar.Begin(timeToDo);

        // Each pass adds this frame's game-time delta. Once the total reaches timeToDo, the catch
        // roll runs and the flag ends the loop without another yield; until then, yield return
        // null waits one frame. If the run is interrupted, executedSuccessfuly stays false and
        // nothing is granted.
        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                int amount = 0;
                // A catch needs a roll of 0 to 9 plus a roll of 0 to level-1 above 0, so at level 0
                // or 1 skill is 0 and the catch chance is 90 percent; higher levels raise it.
                int skill = UnityEngine.Random.Range(0, NPCScript.professions[NPCProfessionName.Fishing].lvl);
                if (UnityEngine.Random.Range(0, 10) + skill > 0)
                    amount = 1;

                if (amount != 0)
                {
                    List<ResourceAmountPair> elist = new List<ResourceAmountPair>();
                    elist.Add(new ResourceAmountPair(ResourceName.Fish, amount));
                    EconomyManager.instance.GainPlayerResources(elist, NPCScript.transform.position);
                }

                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        NPCScript.progressBar.End();
        // The progress bar is closed and the interrupt flag is cleared after both completion and
        // interruption, so the next run starts uninterrupted.
        interruptExecution = false;
    }
}
