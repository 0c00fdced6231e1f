/*
 * Marks a structure as a bed with no activities, and works out the world point where a sleeper
 * lies from the bed's grid cell and rotation. GetRequiredProfessions returns null here rather than
 * an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class BedBehavior : MonoBehaviour, IStructureBehavior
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

        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            return null;
        }

        /// <summary>
        /// Starts from the world position CellToWorld gives for the cell. Rotations 0 and 180 add
        /// half a unit in x and one in y, while 90 and 270 add one in x and half in y, so a cell at
        /// (3, 5) with rotation 90 gives (4, 5.5). These results have z 0. Any other rotation
        /// returns the unshifted cell position.
        /// </summary>
        public Vector3 GetSleepingPivot()
        {
            Vector3 centeredPosition = WorldManager.instance.worldGrid.CellToWorld(parent.positionInGrid);
            switch (parent.rotation)
            {
                case 0:
                    return new Vector3(centeredPosition.x + 0.5f, centeredPosition.y + 1);
                case 90:
                    return new Vector3(centeredPosition.x + 1, centeredPosition.y + 0.5f);
                case 180:
                    return new Vector3(centeredPosition.x + 0.5f, centeredPosition.y + 1);
                case 270:
                    return new Vector3(centeredPosition.x + 1, centeredPosition.y + 0.5f);
            }

            return centeredPosition;
        }

        public static BedBehavior CreateBehavior(Structure parent)
        {
            BedBehavior behavior = parent.gameObject.AddComponent<BedBehavior>();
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
