/*
 * Goal of producing yarn, using a threshold of 30: priority rises as the yarn stock falls below
 * it, minus one per execution still open.
 */
using UnityEngine;

public class GProduceYarn : NPCGoal
{
    int executionCounter = 0;
    public GProduceYarn(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.ProduceYarn;
        this.goalStates.Add("produceYarn", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.Yarn);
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
        int amount = EconomyManager.instance.playerInventory.GetResourceContent()[ResourceName.Yarn].amount;
        // 13 yarn and no open run give (int)(0.567 * 10) = 5; above 30 yarn the result is -1.
        if (amount > 30)
            this.priority = -1;
        else
            this.priority = (int)((1 - amount / 30f) * 10) - this.executionCounter;

        return this.priority;
    }
}
