/*
 * Attaches a rope mill zone behavior that has no goals. CreateBehavior adds the component to the
 * zone's GameObject, stores the zone, registers itself as the zone's zoneBehavior and creates the
 * empty goal list that GetZoneGoals returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
    public class RopeMillBehavior : MonoBehaviour, IZoneBehavior
    {
        private Zone parent;

        private List<NPCGoal> goals;

        public static RopeMillBehavior CreateBehavior(Zone parent)
        {
            RopeMillBehavior behavior = parent.gameObject.AddComponent<RopeMillBehavior>();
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
            return goals;
        }
    }
}
