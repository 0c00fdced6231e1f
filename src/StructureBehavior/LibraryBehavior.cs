/*
 * Attaches a library structure's behavior with no activities and no required professions. Once
 * CreateBehavior has run, both list methods return empty lists rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class LibraryBehavior : MonoBehaviour, IStructureBehavior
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
        }

        /// <summary>
        /// Returns a new empty list on each call, unlike the bed, door and seating behaviors, which
        /// return null.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            return professions;
        }

        public static LibraryBehavior CreateBehavior(Structure parent)
        {
            LibraryBehavior behavior = parent.gameObject.AddComponent<LibraryBehavior>();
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
