/*
 * Heats water. It requires "hasWater" and "hasWood" and targets the nearest Cauldron in any owned
 * zone. It switches the cauldron on and plays a cooking sound, then after a fixed 1800 game
 * seconds replaces hasWater with hasHotWater and spends one wood.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACCookWater : NPCActivity
{
    Vector3Int lastPos;

    public ACCookWater(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.CookWater;
        prerequisities.Add("hasWater", true);
        prerequisities.Add("hasWood", true);
        effects.Add("hasHotWater", true);

        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> positions = new List<Vector3Int>();

        // Unlike most activities here, no zone type is checked: any owned zone that holds a
        // Cauldron counts.
        foreach (var item in NPCScript.family.ownedZones)
        {
            if (item.structures.ContainsKey(StructureName.Cauldron))
            {
                foreach (Structure spot in item.structures[StructureName.Cauldron])
                {
                    positions.Add(spot.positionInGrid);
                }
            }
        }
        if (positions.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        return GetClosestPositionFromList(start, positions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float timePassed = 0;
        // This duration is fixed and not scaled by any profession level.
        float timeToDo = 1800;

        // targetPos indexes WorldManager's mapData by x and y. The cast to CauldronBehavior on the
        // next line assumes that cell holds a cauldron structure.
        NPCScript.progressBar.Begin(timeToDo);
        ((WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior) as StructureBehavior.CauldronBehavior).ToggleOn(true);
        SoundManager.instance.PlaySFX(SFXName.Cook);

        // After this loop ends, by completion or interruption, the same cauldron is switched off
        // again.
        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                // The water is consumed and hot water is produced, which is the state ACCookMeal
                // requires.
                NPCScript.NPCStates["hasWater"] = false;
                NPCScript.NPCStates["hasHotWater"] = true;
                List<ResourceAmountPair> elist = new List<ResourceAmountPair>();
                elist.Add(new ResourceAmountPair(ResourceName.Wood, 1));
                EconomyManager.instance.SpendPlayerResources(elist, NPCScript.transform.position);
                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        ((WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior) as StructureBehavior.CauldronBehavior).ToggleOn(false);
        NPCScript.progressBar.End();
        // This flag is reset after the cauldron is switched off and the progress bar is closed.
        interruptExecution = false;
    }
}
