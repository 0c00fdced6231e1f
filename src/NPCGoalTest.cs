using UnityEngine;


/// <summary>
/// Test goal whose desired world state is isHungry false, so only activities with that effect can
/// satisfy it.
/// </summary>
public class NPCGoalTest : NPCGoal
{
    public NPCGoalTest(NPC NPCScript) : base(NPCScript) {
        goalStates.Add(GOAPStateNames.isHungry, false);
    }

    /// <summary>
    /// Only exactly zero hunger makes this goal active with priority 10; any other value, including
    /// negative, gives -1.
    /// </summary>
    public override int CalculatePriority() {

        if(NPCScript.hunger != 0) { 
            priority = -1;
            return -1;
        }

        priority = 10;
        return 10;
    }
}
