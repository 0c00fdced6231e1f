/*
 * Burns wood into coal at a furnace in one of the family's Furnace zones. CalculateContext lists
 * every Furnace structure in those zones. ExecuteActivity lights the chosen furnace and waits 30
 * game minutes; on completion it spends one wood and grants three coal. It then turns the furnace
 * off. If the job is interrupted, no wood is spent and no coal is gained, but the furnace is still
 * switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeCoal : NPCActivity
{
     Vector3Int lastPos;
     public ACMakeCoal(NPC NPCScript) : base(NPCScript)
     {
          this.activityName = NPCActivityName.MakeCoal;

          // Wood is checked here as an NPC state flag, but completion spends it from the player's
          // resources.
          this.prerequisities.Add("hasWood", true);

          this.effects.Add("hasCoal", true);
          this.effects.Add("produceCoal", true);

          this.weight = 2;
     }

     public override ContextPoints CalculateContext(Vector3Int start)
     {
          List<Vector3Int> potentialTargets = new List<Vector3Int>();

          foreach (var zone in NPCScript.family.ownedZones)
          {
               if (zone.zoneType.zoneName == ZoneName.Furnace)
               {
                    if (zone.structures.ContainsKey(StructureName.Furnace))
                    {
                         foreach (var structure in zone.structures[StructureName.Furnace])
                         {
                              potentialTargets.Add(structure.positionInGrid);
                         }
                    }
               }
          }

          // An empty target list yields two zero vectors rather than a position.
          if (potentialTargets.Count == 0)
               return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
          else
               return GetClosestPositionFromList(start, potentialTargets);
     }

     public override IEnumerator ExecuteActivity(Vector3Int targetPos)
     {
          executedSuccessfuly = false;
          float timer = 0;

          // This is integer arithmetic, 30 * 60 = 1800, converted to float.
          float duration = 30 * 60;

          NPCScript.progressBar.Begin(duration);

          // The cell at targetPos must hold a FurnaceBehavior; the cast result is used without a
          // null check.
          var furnaceBehavior = WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.FurnaceBehavior;

          furnaceBehavior.ToggleOn(true);

          SoundManager.instance.PlaySFX(SFXName.Cook);

          while (!interruptExecution && !executedSuccessfuly)
          {
               timer += GameManager.instance.GetGameTimeSecondsDelta();

               if (timer >= duration)
               {
                    var woodAmount = new List<ResourceAmountPair>()
                    {
                         new ResourceAmountPair(ResourceName.Wood, 1)
                    };

                    // Both resource changes happen only once the timer has run out, so an early
                    // interrupt costs nothing.
                    EconomyManager.instance.SpendPlayerResources(woodAmount, NPCScript.transform.position, 1);

                    var coalAmount = new List<ResourceAmountPair>()
                    {
                         new ResourceAmountPair(ResourceName.Coal, 3)
                    };

                    // The exchange is one wood for three coal.
                    EconomyManager.instance.GainPlayerResources(coalAmount, NPCScript.transform.position, 2);

                    executedSuccessfuly = true;
               }

               yield return null;
          }

          // Runs after the loop on both exits, so the furnace never stays lit once this coroutine
          // ends normally.
          furnaceBehavior.ToggleOn(false);

          NPCScript.progressBar.End();
          interruptExecution = false;
     }
}
