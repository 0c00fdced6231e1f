/*
 * Gives a flailing spot structure a grain making activity and reports the professions it needs.
 * ToggleOn switches the structure's sprite set when work starts or stops.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StructureBehavior
{
    public class FlailingSpotBehavior : MonoBehaviour, IStructureBehavior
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
            activities.Add(NPCActivityName.MakeGrain);
        }

        /// <summary>
        /// Returns a fresh list on each call, holding whatever the factory lists for MakeGrain.
        /// </summary>
        public static List<NPCProfessionName> GetRequiredProfessions()
        {
            List<NPCProfessionName> professions = new List<NPCProfessionName>();

            professions.AddRange(NPCActivityFactory.GetActivityRequiredProfessions(NPCActivityName.MakeGrain));

            return professions;
        }

        /// <summary>
        /// The component is added to the structure's own GameObject, so Unity destroys it together
        /// with that structure.
        /// </summary>
        public static FlailingSpotBehavior CreateBehavior(Structure parent)
        {
            FlailingSpotBehavior behavior = parent.gameObject.AddComponent<FlailingSpotBehavior>();
            behavior.parent = parent;
            behavior.CreateActivityList();
            return behavior;
        }

        /// <summary>
        /// True selects set 1 and false selects set 0. This only works once CreateBehavior has
        /// stored the parent.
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
