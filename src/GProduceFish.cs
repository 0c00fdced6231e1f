/*
 * Goal of producing fish, disabled once the stock passes 50 and otherwise ranked by the missing
 * share of 50, minus one per open execution.
 */
using UnityEngine;

public class GProduceFish : NPCGoal
{
    int executionCounter = 0;
    public GProduceFish(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.ProduceFish;
        this.goalStates.Add("produceFish", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.Fish);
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
        int amount = EconomyManager.instance.playerInventory.GetResourceContent()[ResourceName.Fish].amount;
        // The cast truncates: 37 fish give (int)(0.26 * 10) = 2, or 1 with one run open.
        if (amount > 50)
            this.priority = -1;
        else
            this.priority = (int)((1 - amount / 50f) * 10) - this.executionCounter;

        return this.priority;
    }
}
