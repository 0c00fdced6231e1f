/*
 * Mines a mountain tile in one of the family's mining fields, giving stone and sometimes iron ore
 * and coal, then turns the tile into clay. CalculateContext picks the nearest listed mountain
 * tile. ExecuteActivity counts game time against a mining-level duration while checking on each
 * pass that the target is still mountain. On completion it updates the map data, the walls tilemap
 * and the terrain, drops the tile from each owned zone's mountainTiles list so later contexts skip
 * it, and raises WorldHasChanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMineMountain : NPCActivity
{
    private Vector3Int lastPos;
    public ACMineMountain(NPC NPCScript): base(NPCScript)
    {
        activityName = NPCActivityName.MineMountain;
        effects.Add("produceStone", true);
        effects.Add("hasRawStone", true);
        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> possibleMountainTiles = new List<Vector3Int>();

        foreach (var zone in NPCScript.family.ownedZones)
        {
            if (zone.zoneType.zoneName == ZoneName.MiningField)
            {
                // Mountain tiles come from the zone's own tile list rather than from its
                // structures.
                possibleMountainTiles.AddRange(zone.mountainTiles); 

            }
        }
        if (possibleMountainTiles.Count == 0)
        {
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        }
        return GetClosestPositionFromList(start, possibleMountainTiles);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        float startTimeInSub = 0; //the elapsed time of the task in subjective seconds
        // For example, mining level 15 gives (60 - 15) * 60 = 2700 subjective seconds.
        float progressToCompleteSub = (60 - NPCScript.professions[NPCProfessionName.Mining].lvl) * 60; // progress bar duration, shortened by profession level

        NPCScript.progressBar.Begin(progressToCompleteSub);

        SoundManager.instance.PlaySFX(SFXName.Mine);

        // The terrain test runs first on every pass. If the tile stops being mountain, for example
        // because another run already mined it, the loop breaks with no reward.
        while (!interruptExecution && !executedSuccessfuly)
        {
              //perform an activity
            if (WorldManager.instance.mapData[targetPos.x, targetPos.y].terrainType == TerrainTypeName.Mountain)
            {
                startTimeInSub += GameManager.instance.GetGameTimeSecondsDelta();

                if (startTimeInSub >= progressToCompleteSub)
                {
                    List<ResourceAmountPair> giveResources = new List<ResourceAmountPair>();
                    // Unity's integer Random.Range excludes its upper bound, so stone is 1 to 4,
                    // iron ore 0 to 2 and coal 0 or 1. Zero amounts are left out of the list.
                    giveResources.Add(new ResourceAmountPair(ResourceName.RawStone, UnityEngine.Random.Range(1, 5)));
                    int ironOreRandom = UnityEngine.Random.Range(0, 3);
                    int coalRandom = UnityEngine.Random.Range(0, 2);
                    if (ironOreRandom > 0)
                        giveResources.Add(new ResourceAmountPair(ResourceName.IronOre, ironOreRandom));
                    if (coalRandom > 0)
                        giveResources.Add(new ResourceAmountPair(ResourceName.Coal, coalRandom));
                    EconomyManager.instance.GainPlayerResources(giveResources, NPCScript.transform.position, 1);
                    //change the mountain tile to clay
                    WorldManager.instance.mapData[targetPos.x, targetPos.y].terrainType = TerrainTypeName.Clay;
                    // The wall tile is cleared and the ground repainted as clay so the view
                    // matches the map data set just above.
                    BuildManager.instance.wallsTilemap.SetTile(targetPos, null);
                    WorldGenerator.Terraform(TerrainTypeName.Clay, targetPos);
                    // No longer mountain, the tile leaves the mining fields' lists it was picked from.
                    foreach (var zone in NPCScript.family.ownedZones)
                        zone.mountainTiles.Remove(targetPos);

                    // Raised after all the changes, so listeners already see the tile as clay.
                    EventManager.TriggerEvent(EventName.WorldHasChanged);
                    executedSuccessfuly = true;
                    break;
                }
                yield return null;
            }
            else
            {
                // Leaves without setting executedSuccessfuly, so the run counts as failed.
                break;
            }
            
        }

        NPCScript.progressBar.End();

        interruptExecution = false;
    }
}
