/*
 * Zone component whose goal list starts empty; CreateBehavior adds it to the zone's GameObject and
 * links the two both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class BowmakersWorkshopBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static BowmakersWorkshopBehavior CreateBehavior(Zone parent)
		{
			BowmakersWorkshopBehavior behavior = parent.gameObject.AddComponent<BowmakersWorkshopBehavior>();
			behavior.parent = parent;
			// Replaces any earlier link, so the zone keeps only the newest behavior.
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
			return goals;
		}


	}
}
