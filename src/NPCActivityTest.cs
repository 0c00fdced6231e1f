/*
 * Test planner activity that, when run, clears the hungry state and sets hunger back to its
 * maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCActivityTest : NPCActivity
{
    /// <summary>
    /// Costs 5, needs isHungry to be true and sets it to false, so it can satisfy a goal of not
    /// being hungry.
    /// </summary>
    public NPCActivityTest(NPC NPCScript) : base(NPCScript)
    {
        weight = 5;
        effects.Add(GOAPStateNames.isHungry, false);
        prerequisities.Add(GOAPStateNames.isHungry, true);
    }

    public override bool CalculateContext() {
        testContextResult = true;
        return testContextResult;
    }

    /// <summary>
    /// Always returns a point 50 cells to the right of start, on layer 0.
    /// </summary>
    public override Vector3Int TestDistance(Vector3Int start) {
        return new Vector3Int(start.x + 50, start.y, 0);
    }

    public override IEnumerator ExecuteActivity()
    {
        Debug.Log("I'm executed");
        NPCScript.NPCStates[GOAPStateNames.isHungry] = false;
        NPCScript.hunger = NPC.maxHunger;
        yield return 0;
    }
}
