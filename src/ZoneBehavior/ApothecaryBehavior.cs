/*
 * Zone component with an empty goal list, linked both ways to its zone by CreateBehavior.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class ApothecaryBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static ApothecaryBehavior CreateBehavior(Zone parent)
		{
			ApothecaryBehavior behavior = parent.gameObject.AddComponent<ApothecaryBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
		}

		public List<NPCGoal> GetZoneGoals()
		{
			// Returns the stored list itself, so caller changes reach this zone.
			return goals;
		}


	}
}
