/*
 * Tree felling. It selects the nearest tree in the family's RoyalForest zones whose TreeBehavior
 * reports it can be cut for wood. It waits a time scaled by Foraging level while a chopping sound
 * plays, then grants wood, turns the tree into a stump and raises WorldHasChanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACCutTree : NPCActivity
{
    Vector3Int lastPos;

    public ACCutTree(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.CutTree;
        effects.Add("produceWood", true);
        effects.Add("hasWood", true);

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
                        // The cast assumes every TreeSpot carries a TreeBehavior. Only trees that
                        // pass CanCutForWood become candidates.
                        StructureBehavior.TreeBehavior behavior = (spot.structureBehavior as StructureBehavior.TreeBehavior);
                        if (behavior.CanCutForWood())
                            positions.Add(spot.positionInGrid);
                    }
                }
            }
        }
        // If no tree qualifies, both context points are zero vectors.
        if (positions.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        return GetClosestPositionFromList(start, positions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float timePassed = 0;
        // Each Foraging level takes a game minute off the job. For example, level 20 gives (60 -
        // 20) * 60 = 2400 game seconds.
        float timeToDo = (60 - NPCScript.professions[NPCProfessionName.Foraging].lvl) * 60;

        NPCScript.progressBar.Begin(timeToDo);
        SoundManager.instance.PlaySFX(SFXName.CutTree);

        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                List<ResourceAmountPair> elist = new List<ResourceAmountPair>();
                // The integer form of Random.Range excludes its upper bound, so the yield is 1 to
                // 4 wood.
                elist.Add(new ResourceAmountPair(ResourceName.Wood, UnityEngine.Random.Range(1, 5)));
                EconomyManager.instance.GainPlayerResources(elist, NPCScript.transform.position);

                ((WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior) as StructureBehavior.TreeBehavior).SetTreeTypeAndGrowthLvl(TreeName.TreeStomp, false);
                // Once the tree at targetPos has been reset to a stump, WorldHasChanged is
                // broadcast through EventManager.
                EventManager.TriggerEvent(EventName.WorldHasChanged);
                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        NPCScript.progressBar.End();
        // This runs after either ending of the loop; an interrupted run grants no wood and leaves
        // the tree standing.
        interruptExecution = false;
    }
}
