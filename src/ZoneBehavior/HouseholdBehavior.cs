/*
 * Zone component whose goal list holds a single GProduceMeal goal built for that zone;
 * CreateBehavior links zone and component both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class HouseholdBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static HouseholdBehavior CreateBehavior(Zone parent)
		{
			HouseholdBehavior behavior = parent.gameObject.AddComponent<HouseholdBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			// Runs after parent is set, because the goal is constructed with parent.
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
			goals.Add(new GProduceMeal(parent));
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
