using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AC - Means class to categorize activities that are used in GOAP planning for the inhabitant AI
/// </summary>
public class ACMakeHeatedSteelIngot : NPCActivity
{

    private Vector3Int lastPos;
    public ACMakeHeatedSteelIngot(NPC NPCScript) : base(NPCScript)
    {
        /// <summary>
        /// The name should match the one in the class name.
        /// </summary>
        activityName = NPCActivityName.MakeHeatedSteelIngot;

        /// <summary>
        /// Place here the preconditions of the activity
        /// </summary>
        prerequisities.Add("hasSteelIngot", true);


        /// <summary>
        /// Place here what will change on the memory states of the AI if the activity gets executed succesfully.
        /// </summary>
        effects.Add("hasHeatedSteelIngot", true);

        weight = 2;

    }



    /// <summary>
    /// Get's a specific structure that satisfies the ACTION's context. It needs to indicate the position of the tiles (X and Y) from the map, the building jobsite or desk and workplace that are involved in the action, otherwise it cannot work.
    /// </summary>
    /// <returns></returns>
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> ovens = new List<Vector3Int>();

        foreach (Zone z in NPCScript.family.ownedZones)
        {
            if (z.zoneType.zoneName == ZoneName.Blacksmithery)
            {
                if (z.structures.ContainsKey(StructureName.Oven))
                {
                    foreach (Structure s in z.structures[StructureName.Oven])
                    {
                        ovens.Add(s.positionInGrid);
                    }
                }

            }
        }

        if (ovens.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        // Nearest oven among blacksmithery zones the family owns. A zero context is returned if
        // there are none.
        return GetClosestPositionFromList(start, ovens);
    }


    /// <summary>
    /// Father function of the Execute activity. It can contain behaviors to change the NPC's memory states, depending from the NPC's jobisite or work placete. E.g. organize inventory, improve ZONE class variables, etc., via specific class functions and variables that handles the structures needed, as well as other relevant for the execute function to what structure to analize for a specific jobsite. The jobsite or work place might not be necessarily an actual characteristic of the NPC, just remember that we can do much more things with the same behavior tree. 
    /// </summary>
    /// <param name="targetPos"></param>
    /// <returns></returns>
    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        float elapsedTime = 0.0f;
        // A fixed 30 game minutes, 1800 game seconds, that does not depend on any profession
        // level.
        float maxTime = 30 * 60.0f;


        NPCScript.progressBar.Begin(maxTime);

        (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.OvenBehavior).ToggleOn(true);
        // Ends on completion or on interruptExecution. In both cases the oven is toggled off and
        // the bar ended after the loop.
        while (!interruptExecution && !executedSuccessfuly)
        {
            elapsedTime += GameManager.instance.GetGameTimeSecondsDelta();
            if (elapsedTime >= maxTime)
            {
                List<ResourceAmountPair> ri = new List<ResourceAmountPair>();
                ri.Add(new ResourceAmountPair(ResourceName.SteelIngot, 1));
                // One steel ingot is spent only when the time is complete. An interrupted run
                // spends nothing.
                EconomyManager.instance.SpendPlayerResources(ri, NPCScript.transform.position);

                NPCScript.NPCStates["hasHeatedSteelIngot"] = true;

                executedSuccessfuly = true;
            }
            yield return null;
        }

        (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.OvenBehavior).ToggleOn(false);
        NPCScript.progressBar.End();
        // Clears the interrupt so the next run is not stopped at once.
        interruptExecution = false;
    }
}
