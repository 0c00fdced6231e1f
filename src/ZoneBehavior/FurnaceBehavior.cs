/*
 * Zone component whose goal list holds GProduceCoal, GProduceSteelIngot and GProduceSteelRod, in
 * that order, each built for that zone; CreateBehavior links zone and component both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class FurnaceBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static FurnaceBehavior CreateBehavior(Zone parent)
		{
			FurnaceBehavior behavior = parent.gameObject.AddComponent<FurnaceBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			// Needs parent already assigned, since each goal constructor receives it.
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
			goals.Add(new GProduceCoal(parent));
			goals.Add(new GProduceSteelIngot(parent));
			goals.Add(new GProduceSteelRod(parent));
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
