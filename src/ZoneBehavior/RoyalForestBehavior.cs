/*
 * Zone component whose goal list holds GChopWood, GPlantTrees, GHarvestWoodRods and
 * GProduceWoodPlanks, in that order, each built for that zone; CreateBehavior links zone and
 * component both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class RoyalForestBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static RoyalForestBehavior CreateBehavior(Zone parent)
		{
			RoyalForestBehavior behavior = parent.gameObject.AddComponent<RoyalForestBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			// Needs parent already assigned, since every goal constructor receives it.
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
			goals.Add(new GChopWood(parent));
			goals.Add(new GPlantTrees(parent));
			goals.Add(new GHarvestWoodRods(parent));
			goals.Add(new GProduceWoodPlanks(parent));
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
