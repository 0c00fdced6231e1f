/*
 * Gives a fishing spot structure one activity, catching fish, and reports the professions it
 * needs. CreateBehavior adds the component to the structure's GameObject, stores the structure and
 * then builds the list. After that, GetStructureActivities returns the same list instance on every
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class FishingSpotBehavior : MonoBehaviour, IStructureBehavior
    {
        private Structure parent;

        private List<NPCActivityName> activities;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.CatchFish);
        }

        /// <summary>
        /// Builds a new list on each call, holding whatever the factory returns for CatchFish.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.CatchFish));

            return professions;
        }

        public static FishingSpotBehavior CreateBehavior(Structure parent)
        {
            FishingSpotBehavior behavior = parent.gameObject.AddComponent<FishingSpotBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }

        public void Update()
        {
        }

        public void OnDestroy()
        {
        }
    }
}
