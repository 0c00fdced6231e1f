/*
 * Attaches a seating structure's behavior that offers no activities. CreateBehavior stores the
 * structure and leaves an empty activity list, while GetRequiredProfessions returns null rather
 * than an empty list. Update and OnDestroy do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class SitFurnitureBehavior : MonoBehaviour, IStructureBehavior
    {
        private Structure parent;

        private List<NPCActivityName> activities;

        public List<NPCActivityName> GetStructureActivities()
        {
            return activities;
        }

        /// <summary>
        /// Leaves the list empty, so after CreateBehavior, GetStructureActivities yields an empty
        /// list rather than null.
        /// </summary>
        public void CreateActivityList()
        {
            activities = new List<NPCActivityName>();
        }

        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            return null;
        }

        public static SitFurnitureBehavior CreateBehavior(Structure parent)
        {
            SitFurnitureBehavior behavior = parent.gameObject.AddComponent<SitFurnitureBehavior>();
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
