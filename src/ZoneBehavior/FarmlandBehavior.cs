/*
 * Zone component whose goal list holds GHarvestCrops, GPlantCrops and GProduceGrain, in that
 * order, each built for that zone; CreateBehavior links zone and component both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class FarmlandBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static FarmlandBehavior CreateBehavior(Zone parent)
		{
			FarmlandBehavior behavior = parent.gameObject.AddComponent<FarmlandBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			// Needs parent already assigned, since each goal constructor receives it.
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
			goals.Add(new GHarvestCrops(parent));
			goals.Add(new GPlantCrops(parent));
			goals.Add(new GProduceGrain(parent));
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
