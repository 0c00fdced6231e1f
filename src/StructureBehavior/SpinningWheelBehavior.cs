/*
 * Structure component whose only activity is MakeYarn; CreateBehavior attaches it to the
 * structure's game object, records the structure and builds the activity list, and
 * GetRequiredProfessions reports the professions MakeYarn needs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class SpinningWheelBehavior : MonoBehaviour, IStructureBehavior {
        private Structure parent;
        /// <summary>
        /// Null until CreateActivityList runs; GetStructureActivities hands out this list itself,
        /// so callers that change it change the structure's activities.
        /// </summary>
        private List<NPCActivityName> activities;

        #region Utilities
        public List<NPCActivityName> GetStructureActivities() {
            return activities;
        }

        public void CreateActivityList() {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.MakeYarn);
        }

        public static List<NPCProfessionName> GetRequiredProfessions() {
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeYarn));

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static SpinningWheelBehavior CreateBehavior(Structure parent) {
            // parent is private and set only here, so a component added any other way keeps a null
            // parent.
            SpinningWheelBehavior behavior = parent.gameObject.AddComponent<SpinningWheelBehavior>();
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
