/*
 * Gives a furnace structure two activities, making iron bloom and coal, and reports the
 * professions they need. ToggleOn switches its sprite set between idle and working. It acts on the
 * structure that CreateBehavior stored as the parent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class FurnaceBehavior : MonoBehaviour, IStructureBehavior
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
            activities.Add(NPCActivityName.MakeIronBloom);
            activities.Add(NPCActivityName.MakeCoal);
        }

        /// <summary>
        /// Professions for MakeIronBloom come first, then those for MakeCoal. A profession that
        /// both activities need appears twice.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeIronBloom));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeCoal));

            return professions;
        }

        public static FurnaceBehavior CreateBehavior(Structure parent)
        {
            FurnaceBehavior behavior = parent.gameObject.AddComponent<FurnaceBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }

        /// <summary>
        /// True selects set 1 and false selects set 0, with no other state kept.
        /// </summary>
        public void ToggleOn(bool val) {
            if (val) {
                parent.SetSetID(1);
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
