/*
 * Zone component whose goal list holds GProduceStoneBlock then GProduceStoneTile, each built for
 * that zone; CreateBehavior links zone and component both ways.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
	public class MasonryBehavior : MonoBehaviour, IZoneBehavior
	{
		private Zone parent;
		private List<NPCGoal> goals;

		public static MasonryBehavior CreateBehavior(Zone parent)
		{
			MasonryBehavior behavior = parent.gameObject.AddComponent<MasonryBehavior>();
			behavior.parent = parent;
			parent.zoneBehavior = behavior;
			// Needs parent already assigned, since both goal constructors receive it.
			behavior.CreateGoalsList();
			return behavior;
		}

		public void CreateGoalsList()
		{
			goals = new List<NPCGoal>();
			goals.Add(new GProduceStoneBlock(parent));
			goals.Add(new GProduceStoneTile(parent));
		}

		public List<NPCGoal> GetZoneGoals()
		{
			return goals;
		}


	}
}
