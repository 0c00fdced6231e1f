/*
 * Bare structure component with an empty activity list and no required professions; CreateBehavior
 * attaches it to the structure's game object and records the structure, and the Update and
 * OnDestroy hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class StructureBehaviorTemp : MonoBehaviour, IStructureBehavior {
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
        /// Unlike the null some behaviors return, this gives a new empty list on each call, so
        /// callers can read it without a null check.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions() {
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static StructureBehaviorTemp CreateBehavior(Structure parent) {
            StructureBehaviorTemp behavior = parent.gameObject.AddComponent<StructureBehaviorTemp>();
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
