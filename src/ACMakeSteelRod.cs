/*
 * Turns an iron bloom into two steel rods at a wood block in a furnace zone owned by the NPC's
 * family. The target search and timing are the same as for the steel ingot activity: furnace wood
 * blocks, with a duration from Smelting level. On completion the bloom flag is cleared and the
 * rods are credited through EconomyManager. No sound is played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeSteelRod : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeSteelRod(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeSteelRod;
        prerequisities.Add("hasIronBloom", true);
        effects.Add("hasSteelRod", true);
        effects.Add("produceSteelRod", true);

        weight = 2;
    }

    // gets a structure in a furnace
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> targetPositions = new List<Vector3Int>();
        foreach(Zone z in NPCScript.family.ownedZones)
        {
            if(z.zoneType.zoneName == ZoneName.Furnace)
            {
                if(z.structures.ContainsKey(StructureName.WoodBlock))
                {
                    foreach(Structure s in z.structures[StructureName.WoodBlock])
                    {
                        targetPositions.Add(s.positionInGrid);
                    }
                }
            }
        }

        // Returns zero points when no owned furnace has a wood block.
        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float progress = 0;
        // Level 12 gives (60-12)*60 = 2880 game seconds; the duration reaches zero at level 60.
        float time = (60 - NPCScript.professions[NPCProfessionName.Smelting].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        while (!interruptExecution && !executedSuccessfuly)
        {
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                // Shares the hasIronBloom input with ACMakeSteelIngot, so a bloom spent here
                // cannot also become an ingot.
                NPCScript.NPCStates["hasIronBloom"] = false;
                List<ResourceAmountPair> rods = new List<ResourceAmountPair>();
                // One bloom yields 2 rods, while the ingot activity yields 1 ingot.
                rods.Add(new ResourceAmountPair(ResourceName.SteelRod, 2));
                EconomyManager.instance.GainPlayerResources(rods, NPCScript.transform.position, 1);
                executedSuccessfuly = true;
            }
            else
            {
                yield return 0;
            }
        }
        NPCScript.progressBar.End();
        // Reset so the next execution is not stopped by a stale interruption.
        interruptExecution = false;
    }
}
