/*
 * Goal of producing wood whose priority falls as the player's wood stock rises. It loses one more
 * for each BeginExecution not yet matched by EndExecution.
 */
using UnityEngine;

public class GChopWood : NPCGoal
{
    int executionCounter = 0;
    public GChopWood(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.ChopWood;
        this.goalStates.Add("produceWood", true);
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
        int amount = EconomyManager.instance.playerInventory.GetResourceContent()[ResourceName.Wood].amount;
        // Above 100 wood the goal is off; 35 wood with one run active gives (int)(0.65 * 10) - 1 =
        // 5.
        if (amount > 100)
            this.priority = -1;
        else
            this.priority = (int)((1 - amount / 100f) * 10) - this.executionCounter;

        return this.priority;
    }
}
