/*
 * Goal of planting crops with a flat priority of 10, lowered by one for each execution begun and
 * not yet ended.
 */
using UnityEngine;

public class GPlantCrops : NPCGoal
{
    int executionCounter = 0;
    public GPlantCrops(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.PlantCrops;
        this.goalStates.Add("plantCrops", true);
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
        // Four open executions give 6; isCurrent does not change the value.
        this.priority = 10 - this.executionCounter;

        return this.priority;
    }
}
