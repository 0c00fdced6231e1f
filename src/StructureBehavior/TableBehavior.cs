/*
 * Structure component with no activities and no required professions; CreateBehavior attaches it
 * to the structure's game object, stores the structure and builds an empty activity list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class TableBehavior : MonoBehaviour, IStructureBehavior {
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
        /// Gives null, not an empty list, so a caller that iterates the result needs a null check
        /// first.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions() {
            return null;
        }
        #endregion

        #region Constructors
        public static TableBehavior CreateBehavior(Structure parent) {
            TableBehavior behavior = parent.gameObject.AddComponent<TableBehavior>();
            // parent is private and assigned only here.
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
