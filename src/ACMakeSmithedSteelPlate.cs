/*
 * Turns a heated steel rod into a smithed steel plate at an anvil in a blacksmithery owned by the
 * NPC's family. Candidate anvils from every such zone go to the base-class
 * GetClosestPositionFromList. ExecuteActivity then waits, frame by frame, for a game-time duration
 * set by Blacksmithing level. When that time has passed, it clears the heated-rod flag and sets
 * the smithed-plate flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeSmithedSteelPlate : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeSmithedSteelPlate(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeSmithedSteelPlate;
        prerequisities.Add("hasHeatedSteelRod", true);
        effects.Add("hasSmithedSteelPlate", true);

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
                // Zones without any anvil are skipped rather than indexed.
                if(z.structures.ContainsKey(StructureName.Anvil))
                {
                    foreach(Structure s in z.structures[StructureName.Anvil])
                    {
                        targetPositions.Add(s.positionInGrid);
                    }
                }
            }
        }

        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float progress = 0;
        // Level 20 gives (60-20)*60 = 2400 game seconds. At level 60 or above the duration is zero
        // or less, so the first loop pass completes without yielding.
        float time = (60 - NPCScript.professions[NPCProfessionName.Blacksmithing].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        SoundManager.instance.PlaySFX(SFXName.Smite);

        while (!interruptExecution && !executedSuccessfuly)
        {
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                // Clears the same hasHeatedSteelRod flag that the smithed rod activity consumes,
                // so one heated rod feeds only one of the two.
                NPCScript.NPCStates["hasHeatedSteelRod"] = false;
                NPCScript.NPCStates["hasSmithedSteelPlate"] = true;
                executedSuccessfuly = true;
            }
            else 
            {
                // Waits one frame before adding the next game-time delta.
                yield return 0;
            }
        }
        NPCScript.progressBar.End();
        interruptExecution = false;
    }
}
