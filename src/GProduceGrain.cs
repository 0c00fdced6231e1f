/*
 * Goal of producing grain at a flat priority of 10, reduced by one for each execution started and
 * not yet ended.
 */
using UnityEngine;

public class GProduceGrain : NPCGoal
{
    int executionCounter = 0;
    public GProduceGrain(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.ProduceGrain;
        this.goalStates.Add("produceGrain", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.Grain);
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
        // Three open executions give 7; the stock of grain plays no part.
        this.priority = 10 - this.executionCounter;
        return this.priority;
    }
}
