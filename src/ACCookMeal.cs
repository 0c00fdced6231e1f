/*
 * Cooking activity that needs fish, bread and hot water; hot water is the state ACCookWater sets.
 * It picks a KitchenTable in one of the family's Household zones. After a wait scaled by Cooking
 * level, it turns one fish and one bread into one meal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACCookMeal : NPCActivity
{
    Vector3Int lastPos;

    public ACCookMeal(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.CookMeal;
        prerequisities.Add("hasFish", true);
        prerequisities.Add("hasBread", true);
        prerequisities.Add("hasHotWater", true);
        effects.Add("hasMeal", true);
        effects.Add("produceMeal", true);

        weight = 2;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> positions = new List<Vector3Int>();

        // Only Household zones are scanned, and within them only KitchenTable structures. If there
        // are none, the zero-vector context is returned.
        foreach (var item in NPCScript.family.ownedZones)
        {
            if (item.zoneType.zoneName == ZoneName.Household)
            {
                if (item.structures.ContainsKey(StructureName.KitchenTable))
                {
                    foreach (Structure spot in item.structures[StructureName.KitchenTable])
                    {
                        positions.Add(spot.positionInGrid);
                    }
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
        // Each Cooking level shortens the job by one game minute. For example, level 10 gives (60
        // - 10) * 60 = 3000 game seconds.
        float timeToDo = (60 - NPCScript.professions[NPCProfessionName.Cooking].lvl) * 60;

        NPCScript.progressBar.Begin(timeToDo);

        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                // Each meal uses up the hot water, so the next meal needs another ACCookWater run
                // first.
                NPCScript.NPCStates["hasHotWater"] = false;
                List<ResourceAmountPair> elist = new List<ResourceAmountPair>();
                elist.Add(new ResourceAmountPair(ResourceName.Fish, 1));
                elist.Add(new ResourceAmountPair(ResourceName.Bread, 1));
                // The fish and bread are spent before the meal is granted. This
                // GainPlayerResources call passes an extra third argument of 2, which the other
                // gains in these activities do not.
                EconomyManager.instance.SpendPlayerResources(elist, NPCScript.transform.position);

                elist = new List<ResourceAmountPair>();
                elist.Add(new ResourceAmountPair(ResourceName.Meal, 1));
                EconomyManager.instance.GainPlayerResources(elist, NPCScript.transform.position, 2);
                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        NPCScript.progressBar.End();
        // This is reached after completion or interruption. An interrupted run spends nothing and
        // grants nothing.
        interruptExecution = false;
    }
}
