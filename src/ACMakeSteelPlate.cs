/*
 * Finishes a smithed steel plate into a steel plate at a blacksmithery barrel that currently holds
 * water. Only barrels whose behavior reports water become candidates, so a blacksmithery with only
 * dry barrels gives the zero context. ExecuteActivity waits out a Blacksmithing-scaled duration
 * without playing a sound. It then clears hasSmithedSteelPlate and credits one SteelPlate to
 * player resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeSteelPlate : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeSteelPlate(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeSteelPlate;
        prerequisities.Add("hasSmithedSteelPlate", true);
        effects.Add("hasSteelPlate", true);
        effects.Add("produceSteelPlate", true);

        weight = 2;
    }

    // gets a structure in a blacksmithery
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> targetPositions = new List<Vector3Int>();
        foreach(Zone z in NPCScript.family.ownedZones)
        {
            if(z.zoneType.zoneName == ZoneName.Blacksmithery)
            {
                if(z.structures.ContainsKey(StructureName.Barrel))
                {
                    foreach(Structure s in z.structures[StructureName.Barrel])
                    {
                        // The water check runs when the context is calculated. A barrel that
                        // empties afterwards is not checked again during execution. The as cast
                        // relies on every Barrel structure carrying a BarrelBehavior.
                        if((s.structureBehavior as StructureBehavior.BarrelBehavior).HasWater()) targetPositions.Add(s.positionInGrid);
                    }
                }
            }
        }

        // Zero points are returned when no blacksmithery barrel has water.
        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float progress = 0;
        // Level 40 gives (60-40)*60 = 1200 game seconds.
        float time = (60 - NPCScript.professions[NPCProfessionName.Blacksmithing].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        while (!interruptExecution && !executedSuccessfuly)
        {
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                // Consumes the flag that ACMakeSmithedSteelPlate sets, which makes this the last
                // step of the plate chain.
                NPCScript.NPCStates["hasSmithedSteelPlate"] = false;
                List<ResourceAmountPair> plates = new List<ResourceAmountPair>();
                plates.Add(new ResourceAmountPair(ResourceName.SteelPlate, 1));
                // The plate goes into player resources at the NPC's position rather than into an
                // NPC state flag.
                EconomyManager.instance.GainPlayerResources(plates, NPCScript.transform.position, 1);
                executedSuccessfuly = true;
            }
            else 
            {
                yield return 0;
            }
        }
        NPCScript.progressBar.End();
        // Cleared so a stopped run does not interrupt the next one.
        interruptExecution = false;
    }
}
