/*
 * Bakes bread at an oven in one of the family's Bakery zones, using dough the NPC already holds.
 * CalculateContext lists every Oven position. ExecuteActivity switches the chosen oven on, waits
 * 30 game minutes, then adds one bread to the player's resources and clears the NPC's hasDough
 * flag. The oven is switched off again after the loop, whether the bake finished or was
 * interrupted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeBread : NPCActivity
{
     Vector3Int lastPos;
     public ACMakeBread(NPC NPCScript) : base(NPCScript)
     {
          this.activityName = NPCActivityName.MakeBread;

          // The hasDough flag is the one that ACMakeDough sets on completion; this activity
          // consumes it.
          this.prerequisities.Add("hasDough", true);

          this.effects.Add("hasBread", true);
          this.effects.Add("produceBread", true);

          this.weight = 2;
     }

     public override ContextPoints CalculateContext(Vector3Int start)
     {
          List<Vector3Int> potentialTargets = new List<Vector3Int>();

          foreach (var zone in NPCScript.family.ownedZones)
          {
               if (zone.zoneType.zoneName == ZoneName.Bakery)
               {
                    if (zone.structures.ContainsKey(StructureName.Oven))
                    {
                         foreach (var structure in zone.structures[StructureName.Oven])
                         {
                              potentialTargets.Add(structure.positionInGrid);
                         }
                    }
               }
          }

          // With no oven, a ContextPoints of two zero vectors is returned instead of a position.
          if (potentialTargets.Count == 0)
               return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
          else
               return GetClosestPositionFromList(start, potentialTargets);
     }

     public override IEnumerator ExecuteActivity(Vector3Int targetPos)
     {
          executedSuccessfuly = false;
          float timer = 0;

          float duration = 30f * 60;

          NPCScript.progressBar.Begin(duration);

          // targetPos must hold a structure whose behavior is an OvenBehavior, because the cast
          // result is used without a check.
          var ovenBehavior = WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.OvenBehavior;

          // The oven is turned on before timing starts, so it stays lit for the whole bake.
          ovenBehavior.ToggleOn(true);

          while (!interruptExecution && !executedSuccessfuly)
          {
               timer += GameManager.instance.GetGameTimeSecondsDelta();

               if (timer >= duration)
               {
                    var BreadAmount = new List<ResourceAmountPair>()
                    {
                         new ResourceAmountPair(ResourceName.Bread, 1)
                    };

                    EconomyManager.instance.GainPlayerResources(BreadAmount, NPCScript.transform.position, 1);

                    // Dough is tracked only as an NPC flag, not as a player resource, so clearing
                    // it is the whole cost of the bread.
                    NPCScript.NPCStates["hasDough"] = false;
                    executedSuccessfuly = true;
               }

               yield return null;
          }

          // Placed after the loop so that the oven goes out on an interrupt as well as on success.
          ovenBehavior.ToggleOn(false);

          NPCScript.progressBar.End();
          interruptExecution = false;
     }
}
