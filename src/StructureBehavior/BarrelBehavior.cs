/*
 * Gives a barrel structure four activities and tracks whether it holds water: cooling steel ingots
 * and rods, making steel plate, and filling the barrel. CreateBehavior adds the component, stores
 * the structure and builds the list. FillWithWater later uses that stored structure to switch the
 * barrel's sprite set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class BarrelBehavior : MonoBehaviour, IStructureBehavior
    {
        private Structure parent;

        private List<NPCActivityName> activities;

        /// <summary>
        /// Starts false on every new barrel, and only FillWithWater changes it in this class.
        /// </summary>
        private bool hasWater = false;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.MakeCooledSteelIngot);
            activities.Add(NPCActivityName.MakeSteelPlate);
            activities.Add(NPCActivityName.MakeCooledSteelRod);
            activities.Add(NPCActivityName.FillBarrelWithWater);
        }

        /// <summary>
        /// Joins the professions in the same order as the activity list, keeping duplicates.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeCooledSteelIngot));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSteelPlate));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeCooledSteelRod));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.FillBarrelWithWater));

            return professions;
        }

        public static BarrelBehavior CreateBehavior(Structure parent)
        {
            BarrelBehavior behavior = parent.gameObject.AddComponent<BarrelBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }

        public bool HasWater()
        {
            return hasWater;
        }

        /// <summary>
        /// Sets the flag first and then passes 4 to the parent's SetSetID. The parent must already
        /// have been assigned by CreateBehavior, or the call fails on a null reference.
        /// </summary>
        public void FillWithWater()
        {
            hasWater = true;
            parent.SetSetID(4);
        }

        public void Update()
        {
        }

        public void OnDestroy()
        {
        }
    }
}
