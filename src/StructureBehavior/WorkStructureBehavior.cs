/*
 * Generic structure component with no activities: CreateBehavior attaches it to the structure's
 * game object, records the structure and makes an empty activity list, and its Update and
 * OnDestroy hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class WorkStructureBehavior : MonoBehaviour, IStructureBehavior {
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
        /// Returns a new empty list, never null, so callers can iterate it without checks.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions() {
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static WorkStructureBehavior CreateBehavior(Structure parent) {
            WorkStructureBehavior behavior = parent.gameObject.AddComponent<WorkStructureBehavior>();
            behavior.parent = parent;
            // Skipping this would leave GetStructureActivities returning null.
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
