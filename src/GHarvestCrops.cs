/*
 * Goal of harvesting crops with a flat priority of 10, less one per execution begun and not yet
 * ended.
 */
using UnityEngine;

public class GHarvestCrops : NPCGoal
{
    int executionCounter = 0;
    public GHarvestCrops(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.HarvestCrops;
        this.goalStates.Add("harvestCrops", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.Oat);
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
        // With three executions open this yields 7; isCurrent is ignored.
        this.priority = 10 - this.executionCounter;

        return this.priority;
    }
}
