/*
 * Carries water to a barrel. It requires "hasWater" and picks the nearest empty Barrel in the
 * family's Blacksmithery zones. After a fixed 300 game seconds, it fills that barrel and clears
 * the NPC's hasWater state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACFillBarrelWithWater : NPCActivity
{
    Vector3Int lastPos;

    public ACFillBarrelWithWater(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.FillBarrelWithWater;
        prerequisities.Add("hasWater", true);
        effects.Add("fillBarrelWithWater", true);

        weight = 2;
    }

    /// <summary>
    /// Only barrels whose behaviour reports no water yet are listed.
    /// </summary>
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> positions = new List<Vector3Int>();

        foreach (var item in NPCScript.family.ownedZones)
        {
            // Only Blacksmithery zones are scanned. The cast in the loop assumes every Barrel
            // carries a BarrelBehavior.
            if (item.zoneType.zoneName == ZoneName.Blacksmithery)
            {
                if (item.structures.ContainsKey(StructureName.Barrel))
                {
                    foreach (Structure spot in item.structures[StructureName.Barrel])
                    {
                        if (!(spot.structureBehavior as StructureBehavior.BarrelBehavior).HasWater())
                            positions.Add(spot.positionInGrid);
                    }
                }
            }
        }
        // If every barrel already has water, or none exists, both context points are zero vectors.
        if (positions.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        return GetClosestPositionFromList(start, positions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float timePassed = 0;
        // This duration is fixed and not scaled by any profession level.
        float timeToDo = 300;

        NPCScript.progressBar.Begin(timeToDo);

        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                // The carried water is given up in the same step as the barrel at targetPos is
                // filled, so a second barrel needs another ACGetWater run.
                NPCScript.NPCStates["hasWater"] = false;
                ((WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior) as StructureBehavior.BarrelBehavior).FillWithWater();
                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        NPCScript.progressBar.End();
        // This is reached after both completion and interruption; an interrupted run leaves both
        // the barrel and hasWater unchanged.
        interruptExecution = false;
    }
}
