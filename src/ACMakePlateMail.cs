using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AC - Means class to categorize activities that are used in GOAP planning for the inhabitant AI
/// </summary>
public class ACMakePlateMail : NPCActivity
{

    private Vector3Int lastPos;
    public ACMakePlateMail(NPC NPCScript) : base(NPCScript)
    {
        /// <summary>
        /// The name should match the one in the class name.
        /// </summary>
        activityName = NPCActivityName.MakePlateMail;

        /// <summary>
        /// Place here the preconditions of the activity
        /// </summary>
        prerequisities.Add("hasSteelPlate", true);


        /// <summary>
        /// Place here what will change on the memory states of the AI if the activity gets executed succesfully.
        /// </summary>
        effects.Add("hasPlateArmour", true);
        effects.Add("producePlateMail", true);

        weight = 2;

    }



    /// <summary>
    /// Get's a specific structure that satisfies the ACTION's context. It needs to indicate the position of the tiles (X and Y) from the map, the building jobsite or desk and workplace that are involved in the action, otherwise it cannot work.
    /// </summary>
    /// <returns></returns>
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> workTables = new List<Vector3Int>();

        foreach (Zone z in NPCScript.family.ownedZones)
        {
            if (z.zoneType.zoneName == ZoneName.Blacksmithery)
            {
                if (z.structures.ContainsKey(StructureName.WorkTable))
                {
                    foreach (Structure s in z.structures[StructureName.WorkTable])
                    {
                        workTables.Add(s.positionInGrid);
                    }
                }

            }
        }

        if (workTables.Count == 0)
            return new ContextPoints(Vector3Int.zero, Vector3Int.zero);

        // Nearest work table in blacksmithery zones the family owns. A zero context is returned if
        // there are none.
        return GetClosestPositionFromList(start, workTables);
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

        SoundManager.instance.PlaySFX(SFXName.Smite);

        // Stops on success or on interruptExecution. No structure behaviour is toggled for this
        // task.
        while (!interruptExecution && !executedSuccessfuly)
        {
            elapsedTime += GameManager.instance.GetGameTimeSecondsDelta();
            if (elapsedTime >= maxTime)
            {
                List<ResourceAmountPair> ri = new List<ResourceAmountPair>();
                ri.Add(new ResourceAmountPair(ResourceName.SteelPlate, 1));
                // One steel plate is spent before the armour is gained, only once the full time
                // has passed.
                EconomyManager.instance.SpendPlayerResources(ri, NPCScript.transform.position);

                List<ResourceAmountPair> ro = new List<ResourceAmountPair>();
                ro.Add(new ResourceAmountPair(ResourceName.PlateArmour, 1));
                // Gains one plate armour. The extra argument 2 is passed to GainPlayerResources.
                EconomyManager.instance.GainPlayerResources(ro, NPCScript.transform.position, 2);

                executedSuccessfuly = true;
            }
            yield return null;
        }

        NPCScript.progressBar.End();
        // Resets the interrupt flag for the next run.
        interruptExecution = false;
    }
}
