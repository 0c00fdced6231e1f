/*
 * Gives a tailor's workshop zone two goals, producing silk and producing yarn, and registers
 * itself as the zone's zoneBehavior when created.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZoneBehavior
{
    public class TailorsWorkshopBehavior : MonoBehaviour, IZoneBehavior
    {
        private Zone parent;

        private List<NPCGoal> goals;

        public static TailorsWorkshopBehavior CreateBehavior(Zone parent)
        {
            TailorsWorkshopBehavior behavior = parent.gameObject.AddComponent<TailorsWorkshopBehavior>();
            behavior.parent = parent;
            parent.zoneBehavior = behavior;
            // Runs after parent is set, because both goal constructors receive the zone.
            behavior.CreateGoalsList();
            return behavior;
        }

        public void CreateGoalsList()
        {
            goals = new List<NPCGoal>();
            goals.Add(new GProduceSilk(parent));
            goals.Add(new GProduceYarn(parent));
        }

        /// <summary>
        /// Returns the same list that was built at creation.
        /// </summary>
        public List<NPCGoal> GetZoneGoals()
        {
            return goals;
        }
    }
}
