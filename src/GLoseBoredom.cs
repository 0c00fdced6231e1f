/*
 * Goal of ending boredom at a fixed priority of 0, with empty execution hooks.
 */
using UnityEngine;

public class GLoseBoredom : NPCGoal
{
    public GLoseBoredom(NPC NPCScript) : base(NPCScript)
    {
        this.goalName = NPCGoalName.LoseBoredom;
        // Matches the isBored false effect of ACWalkToRandomPosition, so the planner can meet this
        // goal with that activity.
        this.goalStates.Add("isBored", false);
        this.speechBubbleIcon = NPCManager.instance.GetSpeechBubbleIcon(SpeechBubbleIconName.Bored);
    }

    public override void BeginExecution()
    {
        
    }

    public override void EndExecution()
    {

    }

    public override int CalculatePriority(bool isCurrent)
    {
        this.priority = 0;
        return this.priority;
    }
}
