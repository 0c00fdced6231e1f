/*
 * Gives a kitchen table structure two activities, cooking a meal and making dough, and reports the
 * professions they need. CreateBehavior adds the component, stores the structure and fills the
 * list, in that order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class KitchenTableBehavior : MonoBehaviour, IStructureBehavior
    {
        private Structure parent;

        /// <summary>
        /// Null until CreateActivityList runs. GetStructureActivities hands out this list itself,
        /// so a caller that changes it changes the table's activities.
        /// </summary>
        private List<NPCActivityName> activities;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
            activities.Add(NPCActivityName.CookMeal);
            activities.Add(NPCActivityName.MakeDough);
        }

        /// <summary>
        /// Joins the factory's lists for CookMeal and MakeDough, in that order and without removing
        /// repeats, into a new list on each call.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.CookMeal));
            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeDough));

            return professions;
        }

        public static KitchenTableBehavior CreateBehavior(Structure parent)
        {
            KitchenTableBehavior behavior = parent.gameObject.AddComponent<KitchenTableBehavior>();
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
