using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
    /// <summary>
    /// Zone behavior that offers a single flour production goal.
    /// </summary>
    public class WindmillBehavior : MonoBehaviour, IZoneBehavior
    {
        private Zone parent;

        private List<NPCGoal> goals;

        public static WindmillBehavior CreateBehavior(Zone parent)
        {
            WindmillBehavior behavior = parent.gameObject.AddComponent<WindmillBehavior>();
            behavior.parent = parent;
            parent.zoneBehavior = behavior;
            behavior.CreateGoalsList();
            return behavior;
        }

        /// <summary>
        /// GProduceFlour receives parent, so parent must already be set when this runs.
        /// </summary>
        public void CreateGoalsList()
        {
            goals = new List<NPCGoal>();
            goals.Add(new GProduceFlour(parent));
        }

        public List<NPCGoal> GetZoneGoals()
        {
            return goals;
        }
    }
}
