/*
 * Zone component whose goal list starts empty, linked both ways to its zone by CreateBehavior.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class CarpentryBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static CarpentryBehavior CreateBehavior(Zone parent)
		{
			CarpentryBehavior behavior = parent.gameObject.AddComponent<CarpentryBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			// Calling again replaces the list; earlier returned lists detach.
			goals = new List<NPCGoal>();
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
