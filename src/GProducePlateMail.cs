/*
 * Goal of producing plate mail at a flat priority of 10, minus one for each BeginExecution not yet
 * balanced by EndExecution.
 */
using UnityEngine;

public class GProducePlateMail : NPCGoal
{
    int executionCounter = 0;
    public GProducePlateMail(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.ProducePlateMail;
        this.goalStates.Add("producePlateMail", true);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.PlateArmour);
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
        // Two open executions give 8; isCurrent and the stock are both ignored.
        this.priority = 10 - this.executionCounter;
        return this.priority;
    }
}
