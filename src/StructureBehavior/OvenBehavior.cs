/*
 * Gives an oven structure four activities, heating steel ingots, plates and rods and baking bread,
 * and reports the professions they need. ToggleOn switches its sprite set between idle and
 * working. CreateBehavior adds the component, stores the structure and builds the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class OvenBehavior : MonoBehaviour, IStructureBehavior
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
            activities.Add(NPCActivityName.MakeHeatedSteelIngot);
            activities.Add(NPCActivityName.MakeHeatedSteelPlate);
            activities.Add(NPCActivityName.MakeHeatedSteelRod);
            activities.Add(NPCActivityName.MakeBread);
        }

        /// <summary>
        /// Appends the factory's professions for the four activities, in list order, into a new
        /// list. A profession shared by several activities appears once per activity.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeHeatedSteelIngot));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeHeatedSteelPlate));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeHeatedSteelRod));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeBread));

            return professions;
        }

        public static OvenBehavior CreateBehavior(Structure parent)
        {
            OvenBehavior behavior = parent.gameObject.AddComponent<OvenBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }

        /// <summary>
        /// True selects set 1 and false selects set 0. This relies on the parent stored by
        /// CreateBehavior.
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
