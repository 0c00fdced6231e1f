/*
 * Goal of filling a barrel with water at a flat priority of 10, lowered by one for each execution
 * begun and not yet ended.
 */
using UnityEngine;

public class GFillBarrelWithWater : NPCGoal
{
    int executionCounter = 0;

    public GFillBarrelWithWater(Zone zone) : base(zone)
    {
        this.goalName = NPCGoalName.FillBarrelWithWater;
        this.goalStates.Add("fillBarrelWithWater", true);
        this.speechBubbleIcon = NPCManager.instance.GetSpeechBubbleIcon(SpeechBubbleIconName.Water);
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
        // Two open executions give 8; isCurrent has no effect on the result.
        this.priority = 10 - this.executionCounter;
        return this.priority;
    }
}
