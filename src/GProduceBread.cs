/*
 * Goal of producing bread. It is off above 50 bread; otherwise it is scaled by how far the stock
 * falls below 50, less one per open execution.
 */
using UnityEngine;

public class GProduceBread : NPCGoal
{
    int executionCounter = 0;
    public GProduceBread(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.ProduceBread;
        this.goalStates.Add("produceBread", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.Bread);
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
        int amount = EconomyManager.instance.playerInventory.GetResourceContent()[ResourceName.Bread].amount;
        // 22 bread with no open execution gives (int)(0.56 * 10) = 5, and exactly 50 gives 0.
        if (amount > 50)
            this.priority = -1;
        else
            this.priority = (int)((1 - amount / 50f) * 10) - this.executionCounter;

        return this.priority;
    }
}
