using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AC - Means class to categorize activities that are used in GOAP planning for the inhabitant AI
/// </summary>
public class ACMakeSilk : NPCActivity
{

    private Vector3Int lastPos;
    public ACMakeSilk(NPC NPCScript) : base(NPCScript)
    {
        /// <summary>
        /// The name should match the one in the class name.
        /// </summary>
        activityName = NPCActivityName.MakeSilk;

        /// <summary>
        /// Place here the preconditions of the activity
        /// </summary>
        prerequisities.Add("hasYarn", true);


        /// <summary>
        /// Place here what will change on the memory states of the AI if the activity gets executed succesfully.
        /// </summary>
        effects.Add("hasSilk", true);
        effects.Add("produceSilk", true);    
        
        

        weight = 2;

    }



    /// <summary>
    /// Get's a specific structure that satisfies the ACTION's context. It needs to indicate the position of the tiles (X and Y) from the map, the building jobsite or desk and workplace that are involved in the action, otherwise it cannot work.
    /// </summary>
    /// <returns></returns>
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> looms = new List<Vector3Int>();

        foreach (Zone z in NPCScript.family.ownedZones)
        {
            if (z.zoneType.zoneName == ZoneName.TailorsWorkshop)
            {
                if (z.structures.ContainsKey(StructureName.Loom))
                {
                    foreach (Structure s in z.structures[StructureName.Loom])
                    {
                        looms.Add(s.positionInGrid);
                    }
                }

            }
        }

        if (looms.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        // Nearest loom in tailor's workshop zones the family owns. A zero context is returned if
        // there are none.
        return GetClosestPositionFromList(start, looms);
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
        // Work time drops by one game minute per Tailoring level. At level 0 it is 3600 game
        // seconds, and at level 15 it is 45 * 60 = 2700. A level of 60 or more finishes on the
        // first frame.
        float maxTime = (60 - NPCScript.professions[NPCProfessionName.Tailoring].lvl) * 60.0f;


        NPCScript.progressBar.Begin(maxTime);

        // Ends on completion or interrupt. Unlike the other stations, no structure animation is
        // toggled here.
        while (!interruptExecution && !executedSuccessfuly)
        {
            elapsedTime += GameManager.instance.GetGameTimeSecondsDelta();
            if (elapsedTime >= maxTime)
            {
                List<ResourceAmountPair> ri = new List<ResourceAmountPair>();
                ri.Add(new ResourceAmountPair(ResourceName.Yarn, 1));
                // One yarn is spent only when the time is complete. An interrupted run spends
                // nothing.
                EconomyManager.instance.SpendPlayerResources(ri, NPCScript.transform.position);

                List<ResourceAmountPair> ro = new List<ResourceAmountPair>();
                ro.Add(new ResourceAmountPair(ResourceName.Silk, 1));
                // Gains one silk. The extra argument 2 is passed to GainPlayerResources.
                EconomyManager.instance.GainPlayerResources(ro, NPCScript.transform.position, 2);

                executedSuccessfuly = true;
            }
            yield return null;
        }

        NPCScript.progressBar.End();
        // Clears the interrupt so the next run is not stopped at once.
        interruptExecution = false;
    }
}
