/*
 * Kneads flour into dough at a kitchen table in one of the family's Bakery zones. CalculateContext
 * lists every KitchenTable position there. ExecuteActivity waits a time based on Cooking level. On
 * completion it sets the NPC's hasDough flag and spends one flour from the player's resources.
 * That flag is what ACMakeBread later requires and clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeDough : NPCActivity
{
     Vector3Int lastPos;
     public ACMakeDough(NPC NPCScript) : base(NPCScript)
     {
          this.activityName = NPCActivityName.MakeDough;

          // Flour is checked as an NPC flag, while completion spends it from the player's
          // resources.
          this.prerequisities.Add("hasFlour", true);

          this.effects.Add("hasDough", true);

          this.weight = 2;
     }

     public override ContextPoints CalculateContext(Vector3Int start)
     {
          List<Vector3Int> potentialTargets = new List<Vector3Int>();

          foreach (var zone in NPCScript.family.ownedZones)
          {
               if (zone.zoneType.zoneName == ZoneName.Bakery)
               {
                    if (zone.structures.ContainsKey(StructureName.KitchenTable))
                    {
                         foreach (var structure in zone.structures[StructureName.KitchenTable])
                         {
                              potentialTargets.Add(structure.positionInGrid);
                         }
                    }
               }
          }

          // If no kitchen table exists, the result is two zero vectors instead of a position.
          if (potentialTargets.Count == 0)
               return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
          else
               return GetClosestPositionFromList(start, potentialTargets);
     }

     public override IEnumerator ExecuteActivity(Vector3Int targetPos)
     {
          executedSuccessfuly = false;
          float timer = 0;

          // Each Cooking level removes one game minute from a ten-minute base. For example, level
          // 3 gives (10 - 3) * 60 = 420 game seconds; level 10 or above gives zero or less, and
          // the job finishes on the first tick.
          float duration = (10 - NPCScript.professions[NPCProfessionName.Cooking].lvl) * 60;

          NPCScript.progressBar.Begin(duration);

          SoundManager.instance.PlaySFX(SFXName.Bash);

          while (!interruptExecution && !executedSuccessfuly)
          {
               timer += GameManager.instance.GetGameTimeSecondsDelta();

               if (timer >= duration)
               {
                    // The flag is set before the flour is spent, but both happen in the same tick.
                    NPCScript.NPCStates["hasDough"] = true;
                    var flourAmount = new List<ResourceAmountPair>()
                    {
                         new ResourceAmountPair(ResourceName.Flour, 1)
                    };

                    EconomyManager.instance.SpendPlayerResources(flourAmount, NPCScript.transform.position, 1);

                    executedSuccessfuly = true;
               }

               yield return null;
          }

          NPCScript.progressBar.End();
          // Resetting the interrupt keeps the next dough job from ending immediately.
          interruptExecution = false;
     }
}
