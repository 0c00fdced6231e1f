/*
 * Gives a log structure a single activity, making wood planks, and reports the professions that
 * activity needs. CreateBehavior adds the component to the structure's GameObject, stores the
 * structure and fills the activity list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class LogBehavior : MonoBehaviour, IStructureBehavior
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
            activities.Add(NPCActivityName.MakeWoodPlanks);
        }

        /// <summary>
        /// Builds a fresh list on each call, holding exactly what the factory returns for
        /// MakeWoodPlanks.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeWoodPlanks));

            return professions;
        }

        public static LogBehavior CreateBehavior(Structure parent)
        {
            LogBehavior behavior = parent.gameObject.AddComponent<LogBehavior>();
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
