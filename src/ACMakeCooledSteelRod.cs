/*
 * Quenches a smithed steel rod into a cooled one at a Blacksmithery barrel that has water.
 * CalculateContext lists only barrels whose BarrelBehavior reports HasWater. ExecuteActivity waits
 * 30 game minutes of accumulated game time, then swaps the NPC's hasSmithedSteelRod flag for
 * hasCooledSteelRod. It makes no resource changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACMakeCooledSteelRod : NPCActivity
{
     Vector3Int lastPos;
     public ACMakeCooledSteelRod(NPC NPCScript) : base(NPCScript)
     {
          this.activityName = NPCActivityName.MakeCooledSteelRod;

          // The prerequisite and the effect are both NPC state keys, and ExecuteActivity toggles
          // exactly these two.
          this.prerequisities.Add("hasSmithedSteelRod", true);

          this.effects.Add("hasCooledSteelRod", true);

          this.weight = 2;
     }

     public override ContextPoints CalculateContext(Vector3Int start)
     {
          List<Vector3Int> potentialTargets = new List<Vector3Int>();

          foreach (var zone in NPCScript.family.ownedZones)
          {
               if (zone.zoneType.zoneName == ZoneName.Blacksmithery)
               {
                    if (zone.structures.ContainsKey(StructureName.Barrel))
                    {
                         foreach (var structure in zone.structures[StructureName.Barrel])
                         {
                              // Barrels without water are never offered as targets, and the cast
                              // assumes each Barrel carries a BarrelBehavior.
                              if ((structure.structureBehavior as StructureBehavior.BarrelBehavior).HasWater())
                                   potentialTargets.Add(structure.positionInGrid);
                         }
                    }
               }
          }

          // Two zero vectors stand in for a target when none is found.
          if (potentialTargets.Count == 0)
               return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
          else
               return GetClosestPositionFromList(start, potentialTargets);
     }

     public override IEnumerator ExecuteActivity(Vector3Int targetPos)
     {
          executedSuccessfuly = false;
          float timer = 0;

          // The duration is a fixed 1800 game seconds, independent of any profession level.
          float duration = 30f * 60;

          NPCScript.progressBar.Begin(duration);

          SoundManager.instance.PlaySFX(SFXName.Cook);

          while (!interruptExecution && !executedSuccessfuly)
          {
               timer += GameManager.instance.GetGameTimeSecondsDelta();

               if (timer >= duration)
               {
                    // The swap happens only on completion; an interrupt leaves the smithed rod in
                    // place.
                    NPCScript.NPCStates["hasSmithedSteelRod"] = false;
                    NPCScript.NPCStates["hasCooledSteelRod"] = true;

                    executedSuccessfuly = true;
               }

               yield return null;
          }

          NPCScript.progressBar.End();
          interruptExecution = false;
     }
}
