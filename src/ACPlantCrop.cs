/*
 * Plants wheat on a free farm spot in the family's farmland zones. CalculateContext keeps only
 * FarmSpot structures whose PlantBehavior says they can be planted and returns the one nearest the
 * NPC. ExecuteActivity then works for a farming-based time and sets that spot's plant to wheat at
 * growth level 0. The job has no prerequisites and declares the plantCrops effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACPlantCrop : NPCActivity
{
    private Vector3Int lastPos;
    public ACPlantCrop(NPC NPCScript): base(NPCScript)
    {
        activityName = NPCActivityName.PlantCrop;
        effects.Add("plantCrops", true);
        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> possibleFarmSpotTiles = new List<Vector3Int>();

        foreach (var zone in NPCScript.family.ownedZones)
        {
            if (zone.zoneType.zoneName == ZoneName.Farmland)
            {
                if (zone.structures.ContainsKey(StructureName.FarmSpot))
                {
                    foreach (var s in zone.structures[StructureName.FarmSpot])
                    {
                        StructureBehavior.PlantBehavior sBehavior = s.structureBehavior as StructureBehavior.PlantBehavior;
                        // Spots that cannot be planted are skipped, so a fully occupied farmland
                        // gives the zero-vector result below.
                        if (sBehavior.CanBePlanted())
                            possibleFarmSpotTiles.Add(s.positionInGrid);
                    }
                }
            }
        }
        if (possibleFarmSpotTiles.Count == 0)
        {
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        }
        return GetClosestPositionFromList(start, possibleFarmSpotTiles);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        float startTimeInSub = 0; //the elapsed time of the task in subjective seconds
        // The base here is 15 rather than 60. Farming level 5 gives (15 - 5) * 60 = 600 subjective
        // seconds, and level 15 or more finishes on the first frame.
        float progressToCompleteSub = (15 - NPCScript.professions[NPCProfessionName.Farming].lvl) * 60; // progress bar duration, shortened by profession level

        NPCScript.progressBar.Begin(progressToCompleteSub);

        SoundManager.instance.PlaySFX(SFXName.PlantCrop);

        while (!interruptExecution && !executedSuccessfuly)
        {
              //perform an activity
            startTimeInSub += GameManager.instance.GetGameTimeSecondsDelta();

            if (startTimeInSub >= progressToCompleteSub)
            {
                // The behavior is read from the map tile at the target when time is up, not from
                // the structure found in CalculateContext.
                StructureBehavior.PlantBehavior sBehavior = WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.PlantBehavior;
                sBehavior.SetPlantTypeAndGrowthLevel(CropName.Wheat, 0);

                executedSuccessfuly = true;
                break;
            }
            yield return null;
        }

        NPCScript.progressBar.End();

        // Cleared so a cancel request does not carry over to the next activity.
        interruptExecution = false;
    }
}
