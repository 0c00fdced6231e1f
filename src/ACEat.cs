/*
 * Eating. It requires a meal and hunger, declares hunger cleared, and happens where the NPC
 * already stands. After 600 game seconds it spends one meal and sets the Hunger stat to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACEat : NPCActivity
{
    Vector3Int lastPos;
    /// <summary>
    /// Unlike the other activities, elapsed time is kept in a field. It is reset at the start of
    /// each run.
    /// </summary>
    private float timePassed;

    public ACEat(NPC NPCScript)
        : base(NPCScript)
    {
        activityName = NPCActivityName.Eat;
        prerequisities.Add("hasMeal", true);
        prerequisities.Add("isHungry", true);
        effects.Add("isHungry", false);

        // The weight is 4, while every other activity in these files uses 2.
        weight = 4;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        // Both context points are the start position, so no walk to another place is chosen.
        return new ContextPoints(start, start);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        timePassed = 0;

        float timeToDo = 600;
        NPCScript.progressBar.Begin(timeToDo);

        while (!interruptExecution && !executedSuccessfuly)
        {
            timePassed += GameManager.instance.GetGameTimeSecondsDelta();

            if (timePassed >= timeToDo)
            {
                List<ResourceAmountPair> elist = new List<ResourceAmountPair>();
                elist.Add(new ResourceAmountPair(ResourceName.Meal, 1));
                EconomyManager.instance.SpendPlayerResources(elist, NPCScript.transform.position);
                // Hunger is reset only after the meal has been spent.
                NPCScript.stats[NPCStatName.Hunger] = 0;
                executedSuccessfuly = true;
            }
            else
                yield return null;
        }

        NPCScript.progressBar.End();
        interruptExecution = false;
    }
}
