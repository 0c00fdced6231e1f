/*
 * Harvests ripe crops for the NPC's family. CalculateContext gathers the grid positions of
 * harvestable FarmSpot structures in the family's Farmland zones and passes them to
 * GetClosestPositionFromList. ExecuteActivity then runs as a coroutine on the chosen position: it
 * adds game time each frame until a duration based on Farming level has passed, then grants wheat
 * and harvests the plant at that cell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACHarvestCrop : NPCActivity
{
     Vector3Int lastPos;
     public ACHarvestCrop(NPC NPCScript) : base(NPCScript)
     {
          this.activityName = NPCActivityName.HarvestCrop;

          this.effects.Add("harvestCrops", true);

          this.weight = 2;
     }

     public override ContextPoints CalculateContext(Vector3Int start)
     {
          List<Vector3Int> potentialTargets = new List<Vector3Int>();

          foreach (var zone in NPCScript.family.ownedZones)
          {
               if (zone.zoneType.zoneName == ZoneName.Farmland)
               {
                    if (zone.structures.ContainsKey(StructureName.FarmSpot))
                    {
                         foreach (var structure in zone.structures[StructureName.FarmSpot])
                         {
                              StructureBehavior.PlantBehavior plantBehavior = structure.structureBehavior as StructureBehavior.PlantBehavior;

                              // A FarmSpot becomes a target only when its plant reports
                              // CanBeHarvested. Each FarmSpot's behavior is expected to be a
                              // PlantBehavior, because the cast result is used directly.
                              if (plantBehavior.CanBeHarvested())
                                   potentialTargets.Add(structure.positionInGrid);
                         }
                    }
               }
          }

          if (potentialTargets.Count == 0)
               return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
          else
               return GetClosestPositionFromList(start, potentialTargets);
     }

     public override IEnumerator ExecuteActivity(Vector3Int targetPos)
     {
          executedSuccessfuly = false;
          float timer = 0;

          // Each Farming level takes one game minute off a five-minute base. For example, level 2
          // gives (5 - 2) * 60 = 180 game seconds; at level 5 or above the duration is zero or
          // less, so the first tick completes the harvest.
          float duration = (5 - NPCScript.professions[NPCProfessionName.Farming].lvl) * 60;

          NPCScript.progressBar.Begin(duration);

          while (!interruptExecution && !executedSuccessfuly)
          {
               timer += GameManager.instance.GetGameTimeSecondsDelta();

               if (timer >= duration)
               {
                    // Unity's integer Random.Range excludes its upper bound, so this yields 1 to 4
                    // wheat.
                    var foodAmount = new List<ResourceAmountPair>()
                    {
                         new ResourceAmountPair(ResourceName.Wheat, Random.Range(1,5))
                    };

                    EconomyManager.instance.GainPlayerResources(foodAmount, NPCScript.transform.position, 1);

                    // The plant is read from the map at completion time, using the position passed
                    // in.
                    var plantBehavior = WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.PlantBehavior;

                    plantBehavior.Harvest();

                    executedSuccessfuly = true;
               }

               yield return null;
          }

          NPCScript.progressBar.End();
          // Clearing the flag means a later run is not stopped at once by an earlier interrupt.
          interruptExecution = false;
     }
}
