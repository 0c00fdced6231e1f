/*
 * Turns an iron bloom into one steel ingot at a wood block inside one of the family's furnace
 * zones. The constructor declares hasIronBloom as the prerequisite and two effects.
 * CalculateContext gathers wood block positions across all owned furnace zones. ExecuteActivity
 * times the work by Smelting level. On completion it clears hasIronBloom and adds the ingot to
 * player resources through EconomyManager, not to an NPC state flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeSteelIngot : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeSteelIngot(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeSteelIngot;
        prerequisities.Add("hasIronBloom", true);
        effects.Add("hasSteelIngot", true);
        effects.Add("produceSteelIngot", true);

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

        // No furnace with a wood block means both context points are Vector3Int.zero.
        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float progress = 0;
        // Scaled by Smelting, not Blacksmithing. Level 5 gives (60-5)*60 = 3300 game seconds.
        float time = (60 - NPCScript.professions[NPCProfessionName.Smelting].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        SoundManager.instance.PlaySFX(SFXName.Bash);

        while (!interruptExecution && !executedSuccessfuly)
        {
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                // The same hasIronBloom flag is consumed by the steel rod activity, so one bloom
                // yields either an ingot or rods.
                NPCScript.NPCStates["hasIronBloom"] = false;
                List<ResourceAmountPair> ingots = new List<ResourceAmountPair>();
                ingots.Add(new ResourceAmountPair(ResourceName.SteelIngot, 1));
                // One SteelIngot is credited at the NPC's world position.
                EconomyManager.instance.GainPlayerResources(ingots, NPCScript.transform.position, 1);
                executedSuccessfuly = true;
            }
            else 
            {
                yield return 0;
            }
        }
        NPCScript.progressBar.End();
        // Cleared so the next run starts uninterrupted.
        interruptExecution = false;
    }
}
