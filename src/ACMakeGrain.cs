using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AC - Means class to categorize activities that are used in GOAP planning for the inhabitant AI
/// </summary>
public class ACMakeGrain : NPCActivity
{

    private Vector3Int lastPos;
    public ACMakeGrain(NPC NPCScript) : base(NPCScript)
    {
        /// <summary>
        /// The name should match the one in the class name.
        /// </summary>
        activityName = NPCActivityName.MakeGrain;

        /// <summary>
        /// Place here the preconditions of the activity
        /// </summary>
        prerequisities.Add("hasWheat", true);


        /// <summary>
        /// Place here what will change on the memory states of the AI if the activity gets executed succesfully.
        /// </summary>
        effects.Add("hasGrain", true);
        effects.Add("hasStraw", true);
        effects.Add("produceGrain", true);
        effects.Add("produceStraw", true);

        // Cost the planner weighs against other activities.
        weight = 2;

    }



    /// <summary>
    /// Get's a specific structure that satisfies the ACTION's context. It needs to indicate the position of the tiles (X and Y) from the map, the building jobsite or desk and workplace that are involved in the action, otherwise it cannot work.
    /// </summary>
    /// <returns></returns>
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> flailingSpots = new List<Vector3Int>();

        foreach (Zone z in NPCScript.family.ownedZones)
        {
            if (z.zoneType.zoneName == ZoneName.Farmland)
            {
                if (z.structures.ContainsKey(StructureName.FlailingSpot))
                {
                    foreach (Structure s in z.structures[StructureName.FlailingSpot])
                    {
                        flailingSpots.Add(s.positionInGrid);
                    }
                }

            }
        }

        // With no flailing spot, a context of two zero vectors is returned, and nothing here marks
        // that as failure.
        if (flailingSpots.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        // Picks the nearest flailing spot to start from all farm zones the family owns. Zones with
        // no flailing spot add nothing.
        return GetClosestPositionFromList(start, flailingSpots);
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
        // Work time in game seconds shrinks by one game minute per Farming level. At level 0 it is
        // 60 * 60 = 3600, and at level 10 it is 50 * 60 = 3000. A level of 60 or more gives zero
        // or less, so the task finishes on the first frame.
        float maxTime = (60 - NPCScript.professions[NPCProfessionName.Farming].lvl) * 60.0f;


        NPCScript.progressBar.Begin(maxTime);
        
        //Toggle on flailing animation
        (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.FlailingSpotBehavior).ToggleOn(true);

        SoundManager.instance.PlaySFX(SFXName.Bash);

        // The loop ends on success or when interruptExecution is set. An interrupt spends and
        // gains nothing.
        while (!interruptExecution && !executedSuccessfuly)
        {
            // Time is summed from game-time deltas, not frame time, so the wait follows the game
            // clock's speed.
            elapsedTime += GameManager.instance.GetGameTimeSecondsDelta();
            if (elapsedTime >= maxTime)
            {
                List<ResourceAmountPair> ri = new List<ResourceAmountPair>();
                ri.Add(new ResourceAmountPair(ResourceName.Wheat, 1));
                // Wheat is spent before grain and straw are gained, and both happen only once, on
                // the frame the time runs out.
                EconomyManager.instance.SpendPlayerResources(ri, NPCScript.transform.position);

                List<ResourceAmountPair> ro = new List<ResourceAmountPair>();
                // Random.Range with ints leaves out the upper bound, so grain and straw each yield
                // 1 to 4.
                ro.Add(new ResourceAmountPair(ResourceName.Grain, Random.Range(1,5)));
                ro.Add(new ResourceAmountPair(ResourceName.Straw, Random.Range(1, 5)));
                EconomyManager.instance.GainPlayerResources(ro, NPCScript.transform.position);

                executedSuccessfuly = true;
            }
            yield return null;
        }

        (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.FlailingSpotBehavior).ToggleOn(false);
        NPCScript.progressBar.End();
        // The interrupt flag is cleared so the next run of this activity is not cut off at once.
        interruptExecution = false;
    }
}
