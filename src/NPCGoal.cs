/*
 * Abstract goal holding desired world states and a priority that Init starts at -1; one
 * constructor binds it to a Zone, the other to an NPC, leaving the other reference null.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class NPCGoal: System.IComparable<NPCGoal>
{
    public NPCGoalName goalName;
    public Dictionary<string, bool> goalStates;
    public int priority;
    public Sprite speechBubbleIcon;
	public NPC NPCScript;
	public Zone zone;

    public NPCGoal(Zone zone)
    {
		this.zone = zone;
		Init();
    }

    public NPCGoal(NPC NPCScript)
	{
		this.NPCScript = NPCScript;
		Init();
	}

	private void Init()
	{
		goalStates = new Dictionary<string, bool>();
		priority = -1;
	}

	public abstract int CalculatePriority(bool isCurrent);

    public abstract void BeginExecution(); // set the state of the NPC to current goal
    public abstract void EndExecution(); // clear the state of the NPC

    /// <summary>
    /// Sorts highest priority first: priorities 5 and 2 give -1, placing 5 earlier.
    /// </summary>
    public int CompareTo(NPCGoal b)
    {
        if (this.priority < b.priority)
            return 1;
        else if (this.priority > b.priority)
            return -1;
        else
            return 0;
    }


}
