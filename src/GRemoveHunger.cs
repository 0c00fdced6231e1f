/*
 * Goal of ending hunger, off while the hunger stat is below 0.5 and otherwise growing with the
 * square of the stat.
 */
using UnityEngine;

public class GRemoveHunger : NPCGoal
{
    int executionCounter = 0;

    public GRemoveHunger(NPC NPCScript) : base(NPCScript)
    {
        this.goalName = NPCGoalName.RemoveHunger;
        this.goalStates.Add("isHungry", false);
        this.speechBubbleIcon = EconomyManager.instance.GetResourceIcon(ResourceName.Meal);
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
        // Hunger 0.8 gives (int)(20 * 0.64) = 12, full hunger of 1 gives 20, and being current
        // adds 20 more.
        if (this.NPCScript.stats[NPCStatName.Hunger] < 0.5f)
            this.priority = -1;
        else
            this.priority = (int)(20 * Mathf.Pow(this.NPCScript.stats[NPCStatName.Hunger], 2));

        if (isCurrent)
            this.priority += 20;

        return this.priority;
    }
}
