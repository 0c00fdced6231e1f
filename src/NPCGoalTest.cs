/*
 * Test goal that aims for isHungry false and matters only when the Hunger stat is 0.
 */
using UnityEngine;


public class NPCGoalTest : NPCGoal
{
    public NPCGoalTest(NPC NPCScript) : base(NPCScript) {
        goalStates.Add(GOAPStateNames.isHungry.ToString(), false);
    }

    public override void BeginExecution() { }

    public override void EndExecution() { }

    /// <summary>
    /// Stores and returns 10 when Hunger is exactly 0 and -1 otherwise; isCurrent is ignored.
    /// </summary>
    public override int CalculatePriority(bool isCurrent) {

        if(NPCScript.stats[NPCStatName.Hunger] != 0) { 
            priority = -1;
            return -1;
        }

        priority = 10;
        return 10;
    }
}
