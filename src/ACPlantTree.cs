/*
 * Plants an apple tree on a tree spot in the family's royal forest zones. CalculateContext lists
 * the TreeSpot structures whose TreeBehavior reports they can be planted and picks the nearest.
 * ExecuteActivity waits out a short foraging-based duration, then sets the tree type on the
 * behavior found at the target tile. Errors at that step are caught and logged, so the coroutine
 * still closes the progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACPlantTree : NPCActivity
{
    private Vector3Int lastPos;
    public ACPlantTree(NPC NPCScript): base(NPCScript)
    {
        activityName = NPCActivityName.PlantTree;
        effects.Add("plantTrees", true);
        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> possibleTreeSpotTiles = new List<Vector3Int>();

        foreach (var zone in NPCScript.family.ownedZones)
        {
            if (zone.zoneType.zoneName == ZoneName.RoyalForest)
            {
                if (zone.structures.ContainsKey(StructureName.TreeSpot))
                {
                    foreach (var s in zone.structures[StructureName.TreeSpot])
                    {
                        StructureBehavior.TreeBehavior sBehavior = s.structureBehavior as StructureBehavior.TreeBehavior;
                        // Only plantable spots count, so a forest whose spots are all in use
                        // returns the zero-vector context.
                        if(sBehavior.CanBePlanted())
                            possibleTreeSpotTiles.Add(s.positionInGrid);
                    }
                }
            }
        }
        if (possibleTreeSpotTiles.Count == 0)
        {
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        }
        return GetClosestPositionFromList(start, possibleTreeSpotTiles);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        float startTimeInSub = 0; //the elapsed time of the task in subjective seconds
        // The base here is 5. Foraging level 2 gives (5 - 2) * 60 = 180 subjective seconds, and
        // level 5 or more completes on the first frame.
        float progressToCompleteSub = (5 - NPCScript.professions[NPCProfessionName.Foraging].lvl) * 60; // progress bar duration, shortened by profession level

        NPCScript.progressBar.Begin(progressToCompleteSub);

        SoundManager.instance.PlaySFX(SFXName.PlantCrop);

        while (!interruptExecution && !executedSuccessfuly)
        {
              //perform an activity
            startTimeInSub += GameManager.instance.GetGameTimeSecondsDelta();

            if (startTimeInSub >= progressToCompleteSub)
            {
                // A failed lookup or cast (the spot was removed) is logged with the position, and
                // the run does not count as a success.
                try
                {
                    StructureBehavior.TreeBehavior sBehavior = WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.TreeBehavior;
                    sBehavior.SetTreeTypeAndGrowthLvl(TreeName.AppleTree, false, 0);
                    executedSuccessfuly = true;
                }
                catch (System.Exception)
                {
                    // Logs the tile's structure script next to the position, and
                    // executedSuccessfuly stays false.
                    Debug.Log(targetPos + " " + WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript);
                }
                

                // Leaves the loop whether or not planting worked, so a failed attempt is not
                // retried within this run.
                break;
            }
            yield return null;
        }

        NPCScript.progressBar.End();

        // Cleared so a cancel request does not carry over to the next activity.
        interruptExecution = false;
    }
}
