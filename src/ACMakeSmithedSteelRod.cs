/*
 * Turns a heated steel rod into a smithed steel rod, working at the nearest anvil found in the
 * family's blacksmithery zones. Its structure matches the smithed ingot and plate activities: a
 * constructor that declares state keys, an anvil search, and a coroutine timed by Blacksmithing
 * level. Completion trades the hasHeatedSteelRod flag for hasSmithedSteelRod on the NPC.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeSmithedSteelRod : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeSmithedSteelRod(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeSmithedSteelRod;
        prerequisities.Add("hasHeatedSteelRod", true);
        effects.Add("hasSmithedSteelRod", true);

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

        // A zero pair stands for no target when the family owns no blacksmithery with an anvil.
        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        // Cleared at the start so the loop condition reflects only this run.
        executedSuccessfuly = false;

        float progress = 0;
        // Duration is (60 - Blacksmithing level) * 60 game seconds. For example, level 30 gives 1800.
        float time = (60 - NPCScript.professions[NPCProfessionName.Blacksmithing].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        SoundManager.instance.PlaySFX(SFXName.Smite);

        while (!interruptExecution && !executedSuccessfuly)
        {
            // Progress follows game time from GameManager rather than frame count, so frame rate
            // does not change the duration.
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                // The heated-rod flag is shared with the smithed plate activity, so finishing here
                // removes the input that activity needs.
                NPCScript.NPCStates["hasHeatedSteelRod"] = false;
                NPCScript.NPCStates["hasSmithedSteelRod"] = true;
                executedSuccessfuly = true;
            }
            else 
            {
                yield return 0;
            }
        }
        NPCScript.progressBar.End();
        // Reset after ending the progress bar so a past interruption cannot cut short a later run.
        interruptExecution = false;
    }
}
