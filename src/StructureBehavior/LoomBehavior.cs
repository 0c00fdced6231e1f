/*
 * Gives a loom structure a single activity, making silk, and reports the professions that activity
 * needs. CreateBehavior adds the component to the structure's GameObject, stores the structure and
 * fills the activity list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class LoomBehavior : MonoBehaviour, IStructureBehavior
    {
        private Structure parent;

        /// <summary>
        /// Null until CreateActivityList runs.
        /// </summary>
        private List<NPCActivityName> activities;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.MakeSilk);
        }

        /// <summary>
        /// Builds a fresh list on each call, holding exactly what the factory returns for MakeSilk.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSilk));

            return professions;
        }

        public static LoomBehavior CreateBehavior(Structure parent)
        {
            LoomBehavior behavior = parent.gameObject.AddComponent<LoomBehavior>();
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
