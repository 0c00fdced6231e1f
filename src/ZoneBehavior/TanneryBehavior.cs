/*
 * Attaches a tannery zone behavior that has no goals. CreateBehavior adds it to the zone's
 * GameObject, stores the zone, sets itself as the zone's zoneBehavior and creates the empty goal
 * list that GetZoneGoals returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
    public class TanneryBehavior : MonoBehaviour, IZoneBehavior
    {
        private Zone parent;

        private List<NPCGoal> goals;

        public static TanneryBehavior CreateBehavior(Zone parent)
        {
            TanneryBehavior behavior = parent.gameObject.AddComponent<TanneryBehavior>();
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
