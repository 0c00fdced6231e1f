/*
 * Goal of producing wood planks, with a threshold of 100 instead of 50: priority grows as the
 * plank stock drops below it, less one per open execution.
 */
using UnityEngine;

public class GProduceWoodPlanks : NPCGoal
{
    int executionCounter = 0;
    public GProduceWoodPlanks(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.ProduceWoodPlanks;
        this.goalStates.Add("produceWoodPlanks", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.WoodPlank);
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
        int amount = EconomyManager.instance.playerInventory.GetResourceContent()[ResourceName.WoodPlank].amount;
        // 64 planks with no open run give (int)(0.36 * 10) = 3; above 100 planks the result is -1.
        if (amount > 100)
            this.priority = -1;
        else
            this.priority = (int)((1 - amount / 100f) * 10) - this.executionCounter;

        return this.priority;
    }
}
