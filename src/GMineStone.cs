/*
 * Goal of mining stone at a flat priority of 10, reduced by one for each execution started and not
 * yet ended.
 */
using UnityEngine;

public class GMineStone : NPCGoal
{
    int executionCounter = 0;

    public GMineStone(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.MineStone;
        this.goalStates.Add("produceStone", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.RawStone);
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
        // Begin, Begin, End leaves the counter at 1, which gives 9.
        this.priority = 10 - this.executionCounter;

        return this.priority;
    }
}
