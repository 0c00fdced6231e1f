/*
 * Structure component offering four crafting activities: MakeStoneBlock, MakeStoneTile,
 * MakeSteelRod and MakeSteelIngot. CreateBehavior attaches it to the structure's game object,
 * records the structure and builds that list; GetRequiredProfessions merges the professions the
 * four need.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior {
    public class WoodBlockBehavior : MonoBehaviour, IStructureBehavior {
        private Structure parent;
        private List<NPCActivityName> activities;

        #region Utilities
        public List<NPCActivityName> GetStructureActivities() {
            return activities;
        }

        public void CreateActivityList() {
            // The order added here is the order GetStructureActivities returns them in.
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.MakeStoneBlock);
            activities.Add(NPCActivityName.MakeStoneTile);
            activities.Add(NPCActivityName.MakeSteelRod);
            activities.Add(NPCActivityName.MakeSteelIngot);
        }

        public static List<NPCProfessionName> GetRequiredProfessions() {
            // AddRange appends without removing repeats, so a profession needed by several of
            // these activities appears once per activity, in the activity order above.
            List<NPCProfessionName> requiredProfessions = new List<NPCProfessionName>();
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeStoneBlock));
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeStoneTile));
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSteelRod));
            requiredProfessions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSteelIngot));

            return requiredProfessions;
        }
        #endregion

        #region Constructors
        public static WoodBlockBehavior CreateBehavior(Structure parent) {
            WoodBlockBehavior behavior = parent.gameObject.AddComponent<WoodBlockBehavior>();
            // parent is private and assigned only here, so use CreateBehavior rather than
            // AddComponent directly.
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
