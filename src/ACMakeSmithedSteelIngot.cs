/*
 * Turns a heated steel ingot into a smithed one at an anvil in one of the NPC family's
 * blacksmithery zones. The constructor registers the state keys this activity needs and produces,
 * plus a weight of 2, with the NPCActivity base. CalculateContext picks an anvil relative to the
 * start position. ExecuteActivity then runs as a coroutine, adding up game time until a duration
 * scaled by Blacksmithing level has passed, and then swaps the NPC's state flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeSmithedSteelIngot : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeSmithedSteelIngot(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeSmithedSteelIngot;
        prerequisities.Add("hasHeatedSteelIngot", true);
        effects.Add("hasSmithedSteelIngot", true);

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
                if(z.structures.ContainsKey(StructureName.Anvil))
                {
                    foreach(Structure s in z.structures[StructureName.Anvil])
                    {
                        targetPositions.Add(s.positionInGrid);
                    }
                }
            }
        }

        // With no anvil in any owned blacksmithery, both context points are Vector3Int.zero, so
        // the method never returns null.
        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        // Reset first so a success left over from an earlier run does not skip the loop.
        executedSuccessfuly = false;

        float progress = 0;
        // Duration in game seconds falls by 60 per Blacksmithing level. For example, level 10 gives
        // (60-10)*60 = 3000.
        float time = (60 - NPCScript.professions[NPCProfessionName.Blacksmithing].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        SoundManager.instance.PlaySFX(SFXName.Smite);

        while (!interruptExecution && !executedSuccessfuly)
        {
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                // Both flags change in the same step with no yield between them, so the heated
                // ingot is consumed exactly when the smithed one appears.
                NPCScript.NPCStates["hasHeatedSteelIngot"] = false;
                NPCScript.NPCStates["hasSmithedSteelIngot"] = true;
                executedSuccessfuly = true;
            }
            else 
            {
                yield return 0;
            }
        }
        // Reached on both completion and interruption; after an interruption neither state flag
        // has changed.
        NPCScript.progressBar.End();
        // Cleared so an interruption does not end the next run of this activity before it starts.
        interruptExecution = false;
    }
}
