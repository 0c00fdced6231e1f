/*
 * Harvests wood rods from RoyalForest trees whose TreeBehavior allows CanCutForWoodRods. It waits
 * a short time scaled by Foraging level, then grants 1 to 4 rods and calls CutWoodRod on the tree.
 * Its only declared effect is "harvestWoodRods", and it sets no NPC state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACCutWoodRods : NPCActivity
{
    Vector3Int lastPos;

    public ACCutWoodRods(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.CutWoodRods;
        effects.Add("harvestWoodRods", true);

        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> positions = new List<Vector3Int>();

        foreach (var item in NPCScript.family.ownedZones)
        {
            if (item.zoneType.zoneName == ZoneName.RoyalForest)
            {
                if (item.structures.ContainsKey(StructureName.TreeSpot))
                {
                    foreach (Structure spot in item.structures[StructureName.TreeSpot])
                    {
                        StructureBehavior.TreeBehavior behavior = (spot.structureBehavior as StructureBehavior.TreeBehavior);
                        // This filter differs from ACCutTree's: it uses CanCutForWoodRods, not
                        // CanCutForWood.
                        if (behavior.CanCutForWoodRods())
                            positions.Add(spot.positionInGrid);
                    }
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
        // The base here is 10 game minutes, not 60. For example, Foraging level 3 gives (10 - 3) *
        // 60 = 420 game seconds. From level 10 upward the result is zero or negative, so the first
        // loop pass completes the job.
        float timeToDo = (10 - NPCScript.professions[NPCProfessionName.Foraging].lvl) * 60;

        NPCScript.progressBar.Begin(timeToDo);

        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                List<ResourceAmountPair> elist = new List<ResourceAmountPair>();
                // The upper bound is exclusive, so 1 to 4 rods are granted.
                elist.Add(new ResourceAmountPair(ResourceName.WoodRod, UnityEngine.Random.Range(1, 5)));
                EconomyManager.instance.GainPlayerResources(elist, NPCScript.transform.position);

                ((WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior) as StructureBehavior.TreeBehavior).CutWoodRod();
                // Unlike ACCutTree, the tree is not turned into a stump and no WorldHasChanged
                // event is raised.
                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        NPCScript.progressBar.End();
        // This is cleared after both completion and interruption.
        interruptExecution = false;
    }
}
