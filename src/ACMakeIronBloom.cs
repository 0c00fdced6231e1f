using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AC - Means class to categorize activities that are used in GOAP planning for the inhabitant AI
/// </summary>
public class ACMakeIronBloom : NPCActivity
{

    private Vector3Int lastPos;
    public ACMakeIronBloom(NPC NPCScript) : base(NPCScript)
    {
        /// <summary>
        /// The name should match the one in the class name.
        /// </summary>
        activityName = NPCActivityName.MakeIronBloom;

        /// <summary>
        /// Place here the preconditions of the activity
        /// </summary>
        prerequisities.Add("hasIronOre", true);
        // Both ore and coal must be present for the planner to choose this activity.
        prerequisities.Add("hasCoal", true);


        /// <summary>
        /// Place here what will change on the memory states of the AI if the activity gets executed succesfully.
        /// </summary>
        effects.Add("hasIronBloom", true);

        weight = 2;

    }



    /// <summary>
    /// Get's a specific structure that satisfies the ACTION's context. It needs to indicate the position of the tiles (X and Y) from the map, the building jobsite or desk and workplace that are involved in the action, otherwise it cannot work.
    /// </summary>
    /// <returns></returns>
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> furnaces = new List<Vector3Int>();

        foreach (Zone z in NPCScript.family.ownedZones)
        {
            if (z.zoneType.zoneName == ZoneName.Furnace)
            {
                if (z.structures.ContainsKey(StructureName.Furnace))
                {
                    foreach (Structure s in z.structures[StructureName.Furnace])
                    {
                        furnaces.Add(s.positionInGrid);
                    }
                }

            }
        }

        if (furnaces.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        // Nearest furnace structure in furnace zones the family owns. A zero context is returned
        // when there is none.
        return GetClosestPositionFromList(start, furnaces);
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
        // A fixed 30 game minutes, 1800 game seconds.
        float maxTime = 30 * 60.0f;


        NPCScript.progressBar.Begin(maxTime);

        (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.FurnaceBehavior).ToggleOn(true);

        SoundManager.instance.PlaySFX(SFXName.Cook);

        // Ends on completion or interrupt. An interrupt spends nothing and does not set
        // hasIronBloom.
        while (!interruptExecution && !executedSuccessfuly)
        {
            elapsedTime += GameManager.instance.GetGameTimeSecondsDelta();
            if (elapsedTime >= maxTime)
            {

                // The bloom is recorded in the NPC's own state, not as a player resource. This
                // happens before the inputs are spent.
                NPCScript.NPCStates["hasIronBloom"] = true;

                List<ResourceAmountPair> ri = new List<ResourceAmountPair>();
                ri.Add(new ResourceAmountPair(ResourceName.IronOre, 1));
                ri.Add(new ResourceAmountPair(ResourceName.Coal, 1));
                // One iron ore and one coal are spent together, only on completion.
                EconomyManager.instance.SpendPlayerResources(ri, NPCScript.transform.position);
                


                executedSuccessfuly = true;
            }
            yield return null;
        }

        (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.FurnaceBehavior).ToggleOn(false);
        NPCScript.progressBar.End();
        // Clears the interrupt flag for the next run.
        interruptExecution = false;
    }
}
