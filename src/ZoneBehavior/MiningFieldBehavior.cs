/*
 * Zone component whose goal list holds a single GMineStone goal built for that zone;
 * CreateBehavior links zone and component both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class MiningFieldBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static MiningFieldBehavior CreateBehavior(Zone parent)
		{
			MiningFieldBehavior behavior = parent.gameObject.AddComponent<MiningFieldBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			// Runs after parent is set, because the goal is constructed with parent.
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
			goals.Add(new GMineStone(parent));
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
