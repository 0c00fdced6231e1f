/*
 * Turns a wood plank and a cooled steel ingot into a blunt weapon at one of the family's
 * Blacksmithery work tables. CalculateContext collects every WorkTable position in those zones.
 * ExecuteActivity times a fixed 30-minute job in game time. Only when the job completes are the
 * plank spent and the NPC's state flags switched; an interrupt leaves both resources and flags
 * untouched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeBluntWeapon : NPCActivity
{
     Vector3Int lastPos;
     public ACMakeBluntWeapon(NPC NPCScript) : base(NPCScript)
     {
          this.activityName = NPCActivityName.MakeBluntWeapon;

          // The hasCooledSteelIngot key matches the flag that ACMakeCooledSteelIngot sets to true
          // and that this activity clears on completion.
          this.prerequisities.Add("hasWoodPlank", true);
          this.prerequisities.Add("hasCooledSteelIngot", true);

          this.effects.Add("hasBluntWeapon", true);

          this.weight = 2;
     }

     public override ContextPoints CalculateContext(Vector3Int start)
     {
          List<Vector3Int> potentialTargets = new List<Vector3Int>();

          foreach (var zone in NPCScript.family.ownedZones)
          {
               if (zone.zoneType.zoneName == ZoneName.Blacksmithery)
               {
                    if (zone.structures.ContainsKey(StructureName.WorkTable))
                    {
                         foreach (var structure in zone.structures[StructureName.WorkTable])
                         {
                              potentialTargets.Add(structure.positionInGrid);
                         }
                    }
               }
          }

          // With no work table, two zero vectors are returned in place of a target.
          if (potentialTargets.Count == 0)
               return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
          else
               return GetClosestPositionFromList(start, potentialTargets);
     }

     public override IEnumerator ExecuteActivity(Vector3Int targetPos)
     {
          executedSuccessfuly = false;
          float timer = 0;

          // The duration is 30 * 60 = 1800 game seconds, with no profession bonus.
          float duration = 30f * 60;

          NPCScript.progressBar.Begin(duration);

          // The sound plays once, when work starts, and is not repeated each frame.
          SoundManager.instance.PlaySFX(SFXName.Bash);

          while (!interruptExecution && !executedSuccessfuly)
          {
               timer += GameManager.instance.GetGameTimeSecondsDelta();

               if (timer >= duration)
               {
                    var amount = new List<ResourceAmountPair>()
                    {
                        new ResourceAmountPair(ResourceName.WoodPlank, 1)
                    };

                    // The plank is spent and the cooled steel ingot used up.
                    EconomyManager.instance.SpendPlayerResources(amount, NPCScript.transform.position, 1);
                    NPCScript.NPCStates["hasCooledSteelIngot"] = false;

                    // Setting the flag directly on NPCStates makes the planner's expected effect
                    // true for this NPC only.
                    NPCScript.NPCStates["hasBluntWeapon"] = true;
                    executedSuccessfuly = true;
               }

               yield return null;
          }

          NPCScript.progressBar.End();
          // The flag is reset so the next run of this activity starts uninterrupted.
          interruptExecution = false;
     }
}
