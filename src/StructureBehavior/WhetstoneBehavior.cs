/*
 * Structure component whose single activity is MakeSword; CreateBehavior attaches it to the
 * structure's game object, records the structure and builds the activity list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class WhetstoneBehavior : MonoBehaviour, IStructureBehavior {
        private Structure parent;
        private List<NPCActivityName> activities;

        #region Utilities
        public List<NPCActivityName> GetStructureActivities() {
            return activities;
        }

        public void CreateActivityList() {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.MakeSword);
        }

        /// <summary>
        /// Copies NPCActivityFactory's professions for MakeSword into a new list on each call, so
        /// callers may change the result freely.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions() {
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSword));

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static WhetstoneBehavior CreateBehavior(Structure parent) {
            // Adds a new component even if the game object already has one; parent is private and
            // set only here.
            WhetstoneBehavior behavior = parent.gameObject.AddComponent<WhetstoneBehavior>();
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
