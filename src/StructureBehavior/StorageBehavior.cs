/*
 * Structure component with no activities: CreateBehavior attaches it to the structure's game
 * object, records the structure and gives it an empty activity list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class StorageBehavior : MonoBehaviour, IStructureBehavior {
        private Structure parent;
        private List<NPCActivityName> activities;

        #region Utilities
        public List<NPCActivityName> GetStructureActivities() {
            return activities;
        }

        public void CreateActivityList() {
            activities = new List<NPCActivityName>();
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before reading
        /// it.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions() {
            return null;
        }
        #endregion

        #region Constructors
        public static StorageBehavior CreateBehavior(Structure parent) {
            StorageBehavior behavior = parent.gameObject.AddComponent<StorageBehavior>();
            behavior.parent = parent;
            // Without this call GetStructureActivities would return null.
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
