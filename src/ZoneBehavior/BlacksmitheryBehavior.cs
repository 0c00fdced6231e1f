/*
 * Zone component whose goal list holds GProduceSword, GProduceSteelPlate, GProducePlateMail and
 * GFillBarrelWithWater, in that order, each built for that zone; CreateBehavior links zone and
 * component both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class BlacksmitheryBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static BlacksmitheryBehavior CreateBehavior(Zone parent)
		{
			BlacksmitheryBehavior behavior = parent.gameObject.AddComponent<BlacksmitheryBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			// Needs parent already assigned, since every goal constructor receives it.
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
			goals.Add(new GProduceSword(parent));
			goals.Add(new GProduceSteelPlate(parent));
			goals.Add(new GProducePlateMail(parent));
			goals.Add(new GFillBarrelWithWater(parent));
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
