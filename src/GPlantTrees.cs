/*
 * Goal of planting trees at a flat priority of 10, minus one for every BeginExecution not yet
 * matched by EndExecution.
 */
using UnityEngine;

public class GPlantTrees : NPCGoal
{
    int executionCounter = 0;
    public GPlantTrees(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.PlantTrees;
        this.goalStates.Add("plantTrees", true);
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
        // No open execution gives 10 and two give 8.
        this.priority = 10 - this.executionCounter;

        return this.priority;
    }
}
