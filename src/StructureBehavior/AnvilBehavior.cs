/*
 * Gives an anvil structure its NPC activities, three steel smithing steps, and reports which
 * professions those activities need. CreateBehavior adds the component to the structure's
 * GameObject, stores the structure and fills the activity list. Until CreateBehavior or
 * CreateActivityList has run, GetStructureActivities returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class AnvilBehavior : MonoBehaviour, IStructureBehavior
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
            activities.Add(NPCActivityName.MakeSmithedSteelIngot);
            activities.Add(NPCActivityName.MakeSmithedSteelPlate);
            activities.Add(NPCActivityName.MakeSmithedSteelRod);
        }

        /// <summary>
        /// Joins the professions the factory lists for each of the three activities, in list order,
        /// into a new list. A profession needed by more than one activity appears once per
        /// activity.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSmithedSteelIngot));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSmithedSteelPlate));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeSmithedSteelRod));

            return professions;
        }

        public static AnvilBehavior CreateBehavior(Structure parent)
        {
            AnvilBehavior behavior = parent.gameObject.AddComponent<AnvilBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }

        public void Update()
        {
        }

        public void OnDestroy()
        {
        }
    }
}
