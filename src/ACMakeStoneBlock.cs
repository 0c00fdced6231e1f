/*
 * Cuts raw stone into stone blocks at a wood block in one of the family's masonry zones.
 * CalculateContext gathers wood block positions across owned masonry zones. ExecuteActivity then
 * waits out a duration scaled by Masoning level. Unlike the steel activities, completion changes
 * no NPC state flag. Instead it spends 1 RawStone and gains 2 StoneBlock in player resources, both
 * at the NPC's position. The blocks it produces are the input for the stone tile activity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeStoneBlock : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeStoneBlock(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeStoneBlock;
        prerequisities.Add("hasRawStone", true);
        effects.Add("hasStoneBlock", true);
        effects.Add("produceStoneBlock", true);

        weight = 2;
    }

    // gets a structure in a masonry
    public override ContextPoints CalculateContext(Vector3Int start)
    {
        List<Vector3Int> targetPositions = new List<Vector3Int>();
        foreach(Zone z in NPCScript.family.ownedZones)
        {
            if(z.zoneType.zoneName == ZoneName.Masonry)
            {
                if(z.structures.ContainsKey(StructureName.WoodBlock))
                {
                    foreach(Structure s in z.structures[StructureName.WoodBlock])
                    {
                        targetPositions.Add(s.positionInGrid);
                    }
                }
            }
        }

        // With no masonry wood block, both context points are Vector3Int.zero.
        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float progress = 0;
        // Level 15 gives (60-15)*60 = 2700 game seconds. At level 60 or above the first pass
        // completes without waiting a frame.
        float time = (60 - NPCScript.professions[NPCProfessionName.Masoning].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        SoundManager.instance.PlaySFX(SFXName.Mine);

        while (!interruptExecution && !executedSuccessfuly)
        {
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                List<ResourceAmountPair> stones = new List<ResourceAmountPair>();
                stones.Add(new ResourceAmountPair(ResourceName.RawStone, 1));
                // The stone is spent before the blocks are gained, within the same step. Whatever
                // SpendPlayerResources does with too little stock, the code goes on to grant the
                // blocks.
                EconomyManager.instance.SpendPlayerResources(stones, NPCScript.transform.position, 1);

                List<ResourceAmountPair> blocks = new List<ResourceAmountPair>();
                blocks.Add(new ResourceAmountPair(ResourceName.StoneBlock, 2));
                // One raw stone yields 2 blocks.
                EconomyManager.instance.GainPlayerResources(blocks, NPCScript.transform.position, 2);
                executedSuccessfuly = true;
            }
            else 
            {
                yield return 0;
            }
        }
        NPCScript.progressBar.End();
        // Cleared so a later run is not ended by this run's interruption.
        interruptExecution = false;
    }
}
