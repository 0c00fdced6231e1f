/*
 * Structure component offering the GetWater activity. CreateBehavior attaches it to the
 * structure's game object, records the structure and fills the activity list, and
 * GetRequiredProfessions gathers what GetWater needs from NPCActivityFactory.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class WellBehavior : MonoBehaviour, IStructureBehavior {
        private Structure parent;
        private List<NPCActivityName> activities;

        #region Utilities
        /// <summary>
        /// Returns the stored list itself, null before CreateActivityList.
        /// </summary>
        public List<NPCActivityName> GetStructureActivities() {
            return activities;
        }

        public void CreateActivityList() {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.GetWater);
        }

        /// <summary>
        /// Builds a fresh list per call holding the professions NPCActivityFactory gives for
        /// GetWater; an empty result yields an empty list.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions() {
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.GetWater));

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static WellBehavior CreateBehavior(Structure parent) {
            WellBehavior behavior = parent.gameObject.AddComponent<WellBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }
        #endregion

        #region Monobehaviour Methods
        public void Update() {
        }

        public void OnDestroy() {
        }
        #endregion

        #region Activities
        #endregion
    }
}
