/*
 * Gives a cauldron structure a single water cooking activity and reports the professions it needs.
 * ToggleOn switches the structure's sprite set between working and idle, using the parent that
 * CreateBehavior stored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class CauldronBehavior : MonoBehaviour, IStructureBehavior
    {
        private Structure parent;

        private List<NPCActivityName> activities;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.CookWater);
        }

        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.CookWater));

            return professions;
        }

        public static CauldronBehavior CreateBehavior(Structure parent)
        {
            CauldronBehavior behavior = parent.gameObject.AddComponent<CauldronBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }

        /// <summary>
        /// True selects set 3 and false selects set 0. No on/off state is kept here, so repeated
        /// calls with the same value just reselect the same set.
        /// </summary>
        public void ToggleOn(bool val) {
            if (val) {
                parent.SetSetID(3);
            }
            else {
                parent.SetSetID(0);
            }
        }

        public void Update()
        {
        }

        public void OnDestroy()
        {
        }
    }
}
