/*
 * Mills grain into flour at a Mill in one of the family's Windmill zones. CalculateContext lists
 * every Mill structure there. ExecuteActivity runs the long job in game time, with the duration
 * shortened by Milling level. On completion it spends one grain and grants one flour, and it
 * touches no NPC state flags. If the job is interrupted, no resources change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeFlour : NPCActivity
{
     Vector3Int lastPos;
     public ACMakeFlour(NPC NPCScript) : base(NPCScript)
     {
          this.activityName = NPCActivityName.MakeFlour;

          // Grain is required as an NPC flag, but the cost is taken from the player's resources
          // when the job finishes.
          this.prerequisities.Add("hasGrain", true);

          this.effects.Add("hasFlour", true);
          this.effects.Add("produceFlour", true);

          this.weight = 2;
     }

     public override ContextPoints CalculateContext(Vector3Int start)
     {
          List<Vector3Int> potentialTargets = new List<Vector3Int>();

          foreach (var zone in NPCScript.family.ownedZones)
          {
               if (zone.zoneType.zoneName == ZoneName.Windmill)
               {
                    if (zone.structures.ContainsKey(StructureName.Mill))
                    {
                         foreach (var structure in zone.structures[StructureName.Mill])
                         {
                              potentialTargets.Add(structure.positionInGrid);
                         }
                    }
               }
          }

          // With no mill, two zero vectors are returned in place of a target.
          if (potentialTargets.Count == 0)
               return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
          else
               return GetClosestPositionFromList(start, potentialTargets);
     }

     public override IEnumerator ExecuteActivity(Vector3Int targetPos)
     {
          executedSuccessfuly = false;
          float timer = 0;

          // Each Milling level removes one game minute from a sixty-minute base. For example,
          // level 10 gives (60 - 10) * 60 = 3000 game seconds; level 60 or above ends on the first
          // tick.
          float duration = (60 - NPCScript.professions[NPCProfessionName.Milling].lvl) * 60;

          NPCScript.progressBar.Begin(duration);

          while (!interruptExecution && !executedSuccessfuly)
          {
               timer += GameManager.instance.GetGameTimeSecondsDelta();

               if (timer >= duration)
               {
                    var grainAmount = new List<ResourceAmountPair>()
                    {
                         new ResourceAmountPair(ResourceName.Grain, 1)
                    };

                    // Grain is spent only once the full time has passed, so an interrupted milling
                    // job costs nothing.
                    EconomyManager.instance.SpendPlayerResources(grainAmount, NPCScript.transform.position, 1);

                    var FlourAmount = new List<ResourceAmountPair>()
                    {
                         new ResourceAmountPair(ResourceName.Flour, 1)
                    };

                    // The exchange is one grain for one flour.
                    EconomyManager.instance.GainPlayerResources(FlourAmount, NPCScript.transform.position, 2);

                    executedSuccessfuly = true;
               }

               yield return null;
          }

          NPCScript.progressBar.End();
          // The flag is cleared after the progress bar closes, so a later run begins
          // uninterrupted.
          interruptExecution = false;
     }
}
