/*
 * Fetches water. It picks the nearest Well in any owned zone and waits a fixed 600 game seconds.
 * It then sets the NPC's "hasWater" state, which ACCookWater and ACFillBarrelWithWater require. No
 * player resource is gained or spent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACGetWater : NPCActivity
{
    Vector3Int lastPos;

    public ACGetWater(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.GetWater;
        effects.Add("hasWater", true);

        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> positions = new List<Vector3Int>();

        foreach (var item in NPCScript.family.ownedZones)
        {
            // No zone type is checked: any owned zone that holds a Well counts.
            if (item.structures.ContainsKey(StructureName.Well))
            {
                foreach (Structure spot in item.structures[StructureName.Well])
                {
                    positions.Add(spot.positionInGrid);
                }
            }
        }
        if (positions.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        return GetClosestPositionFromList(start, positions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float timePassed = 0;
        float timeToDo = 600;

        NPCScript.progressBar.Begin(timeToDo);

        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                // Only the NPC state changes; nothing at the well is modified.
                NPCScript.NPCStates["hasWater"] = true;
                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        NPCScript.progressBar.End();
        // This is reached after both completion and interruption; an interrupted run leaves
        // hasWater unchanged.
        interruptExecution = false;
    }
}
