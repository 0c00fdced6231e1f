/*
 * Structure component offering MakeBluntWeapon and MakePlateMail. CreateBehavior attaches it to
 * the structure's game object, stores the structure and builds the activity list, and
 * GetRequiredProfessions joins the professions both activities need.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class WorkTableBehavior : MonoBehaviour, IStructureBehavior {
        private Structure parent;
        private List<NPCActivityName> activities;

        #region Utilities
        public List<NPCActivityName> GetStructureActivities() {
            // Hands out the stored list itself, which is null until CreateActivityList has run.
            return activities;
        }

        public void CreateActivityList() {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.MakeBluntWeapon);
            activities.Add(NPCActivityName.MakePlateMail);
        }

        /// <summary>
        /// Appends MakeBluntWeapon's professions, then MakePlateMail's; repeats are kept, so a
        /// profession both need appears twice.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions() {
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeBluntWeapon));
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakePlateMail));

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static WorkTableBehavior CreateBehavior(Structure parent) {
            WorkTableBehavior behavior = parent.gameObject.AddComponent<WorkTableBehavior>();
            behavior.parent = parent;
            // Runs after parent is set, so the list exists as soon as the component is returned.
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
