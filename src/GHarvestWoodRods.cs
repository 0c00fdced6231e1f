/*
 * Goal of harvesting wood rods at a flat priority of 10, minus one for every BeginExecution not
 * yet balanced by EndExecution.
 */
using UnityEngine;

public class GHarvestWoodRods : NPCGoal
{
    int executionCounter = 0;
    public GHarvestWoodRods(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.HarvestWoodRods;
        this.goalStates.Add("harvestWoodRods", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.Wood);
    }

    public override void BeginExecution()
    {
        this.executionCounter++;
    }

    public override void EndExecution()
    {
        this.executionCounter--;
    }

    public override int CalculatePriority(bool isCurrent)
    {
        // One open execution gives 9, and eleven open executions give -1.
        this.priority = 10 - this.executionCounter;

        return this.priority;
    }
}
