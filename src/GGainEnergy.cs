/*
 * Goal of restoring energy that turns on only when the NPC's energy stat is low, with a large
 * bonus while it is the goal being pursued.
 */
using UnityEngine;

public class GGainEnergy : NPCGoal
{
    private int executionCounter = 0;
    public GGainEnergy(NPC NPCScript) : base(NPCScript)
    {
        this.goalName = NPCGoalName.GainEnergy;
        this.goalStates.Add("isTired", false);
        this.speechBubbleIcon = NPCManager.instance.GetSpeechBubbleIcon(SpeechBubbleIconName.Sleeping);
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
        // Energy above 0.2 turns the goal off. Below it the goal is on only after 22 and before 8
        // o'clock.
        if (this.NPCScript.stats[NPCStatName.Energy] > 0.2)
            this.priority = -1;
        else if (this.NPCScript.stats[NPCStatName.Energy] != 0 && GameManager.instance.hours > 10 && GameManager.instance.hours < 20)
            this.priority = -1;
        else if (this.NPCScript.stats[NPCStatName.Energy] < 0.2)
            if (GameManager.instance.hours > 22 || GameManager.instance.hours < 8)
                this.priority = 20;
            else
                this.priority = -1;

        // The 50 is added to whatever value the branches set: energy 0.1 at hour 23 gives 20, and
        // 70 while current.
        if (isCurrent)
            this.priority += 50;

        return this.priority;
    }
}
