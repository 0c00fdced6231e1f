/*
 * Splits stone blocks into stone tiles at a wood block in a masonry zone owned by the NPC's
 * family. It mirrors the stone block activity: the same wood block search and the same
 * Masoning-scaled timing. The difference is the trade, which consumes StoneBlock, the resource
 * that activity produces. On completion it spends 1 StoneBlock and gains 4 StoneTile through
 * EconomyManager, leaving NPC state flags untouched. An interruption ends the coroutine with
 * nothing spent or gained.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACMakeStoneTile : NPCActivity
{
    private Vector3Int lastPos;
    public ACMakeStoneTile(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.MakeStoneTile;
        prerequisities.Add("hasStoneBlock", true);
        effects.Add("hasStoneTile", true);
        effects.Add("produceStoneTile", true);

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

        // Zero points mean no owned masonry zone has a wood block.
        if (targetPositions.Count == 0) return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
        return GetClosestPositionFromList(start, targetPositions);
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;

        float progress = 0;
        // Level 30 gives (60-30)*60 = 1800 game seconds; each Masoning level removes 60.
        float time = (60 - NPCScript.professions[NPCProfessionName.Masoning].lvl) * 60;
        NPCScript.progressBar.Begin(time);
        SoundManager.instance.PlaySFX(SFXName.Mine);

        while (!interruptExecution && !executedSuccessfuly)
        {
            progress += GameManager.instance.GetGameTimeSecondsDelta();

            if (progress >= time)
            {
                List<ResourceAmountPair> blocks = new List<ResourceAmountPair>();
                blocks.Add(new ResourceAmountPair(ResourceName.StoneBlock, 1));
                // One block is spent and then tiles are gained in the same frame, with no yield
                // between the two calls.
                EconomyManager.instance.SpendPlayerResources(blocks, NPCScript.transform.position, 1);

                List<ResourceAmountPair> tiles = new List<ResourceAmountPair>();
                tiles.Add(new ResourceAmountPair(ResourceName.StoneTile, 4));
                // One block yields 4 tiles, twice the output of the block step.
                EconomyManager.instance.GainPlayerResources(tiles, NPCScript.transform.position, 2);
                executedSuccessfuly = true;
            }
            else 
            {
                yield return 0;
            }
        }
        NPCScript.progressBar.End();
        // Reset after the bar closes so the next run starts clean.
        interruptExecution = false;
    }
}
