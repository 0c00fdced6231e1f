/*
 * Lets a tired NPC sleep until its energy stat is full. It prefers the nearest bed or cheap bed in
 * the family's household zones and falls back to sleeping where it stands. CalculateContext
 * chooses the spot. ExecuteActivity reads which bed is at the target to set how slow recovery is,
 * moves the NPC onto the bed's sleeping pivot and raises energy every frame. At the end it puts
 * the NPC back and caps energy at 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACSleep : NPCActivity
{
    private Vector3Int lastPos;
    private float timePassed;
    public ACSleep(NPC NPCScript) : base(NPCScript)
    {
        activityName = NPCActivityName.Sleep;
        prerequisities.Add("isTired", true);
        effects.Add("isTired", false);
        weight = 4;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        // Get the nearest bed tile
        List<Vector3Int> possibleSleepingTiles = new List<Vector3Int>();

        foreach (var zone in NPCScript.family.ownedZones)
        {
            if (zone.zoneType.zoneName == ZoneName.Household)
            {
                if (zone.structures.ContainsKey(StructureName.Bed))
                {
                    foreach (var s in zone.structures[StructureName.Bed])
                    {
                        possibleSleepingTiles.Add(s.positionInGrid);
                    }
                }
                if (zone.structures.ContainsKey(StructureName.CheapBed))
                {
                    foreach (var s in zone.structures[StructureName.CheapBed])
                    {
                        possibleSleepingTiles.Add(s.positionInGrid);
                    }
                }
            }
        }

        // With no bed, both points are the NPC's start tile, so it sleeps in place.
        if (possibleSleepingTiles.Count == 0)
            return new ContextPoints(start, start);

        ContextPoints returnPoints = GetClosestPositionFromList(start, possibleSleepingTiles);

        // A zero target from the base search is treated as no bed found, again falling back to the
        // start tile.
        if (returnPoints.targetObjectPosition == Vector3Int.zero)
            return new ContextPoints(start, start); else return returnPoints;
    }

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        executedSuccessfuly = false;
        timePassed = 0;

        bool isInBed = false;
        // This multiplies the sleep time: 2 on bare ground, 1 in a cheap bed and 0.7 in a bed, so
        // a bed gives the fastest recovery.
        float restoreValue = 2f;

        // The null check covers sleeping in place on a tile with no structure. Any structure other
        // than the two beds also keeps the ground value of 2.
        if (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript != null)
            if (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureAsset.structureName == StructureName.CheapBed)
            {
                // NPC goes sleep in a bed
                isInBed = true;
                restoreValue = 1;
            }
            else if (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureAsset.structureName == StructureName.Bed) 
            { 
                isInBed = true;
                restoreValue = 0.7f;
            }
                
        Vector3 originalPosition = NPCScript.transform.position;
        // For example, energy 0.25 in a Bed gives 36000 * 0.75 * 0.7 = 18900 subjective seconds,
        // while on the ground it would be 54000. Energy already at 1 gives zero, so the first
        // frame ends the run.
        float progressToCompleteSec = 36000 * (1 - NPCScript.stats[NPCStatName.Energy]) * restoreValue;


        if(isInBed)
            NPCScript.transform.position = (WorldManager.instance.mapData[targetPos.x, targetPos.y].structureScript.structureBehavior as StructureBehavior.BedBehavior).GetSleepingPivot();

        // A full bar from 0 to 1 takes 36000 subjective seconds times restoreValue, so every run
        // ends with energy at 1, sooner in a better bed.
        float perSecondRestore = 1/(36000f * restoreValue);

        NPCScript.progressBar.Begin(progressToCompleteSec);

        while (!interruptExecution && !executedSuccessfuly)
        {

            float delta = GameManager.instance.GetGameTimeSecondsDelta();
            timePassed += delta;
            // Energy rises as the run goes, so an interrupted sleep keeps the energy gained so
            // far.
            NPCScript.stats[NPCStatName.Energy] += perSecondRestore * delta;

            if (timePassed >= progressToCompleteSec)
            {
                executedSuccessfuly = true;
                break;
            }
            yield return null;
        }

        if (isInBed)
            NPCScript.transform.position = originalPosition;
        NPCScript.progressBar.End();

        // The last frame's delta can overshoot the target time and push energy slightly above 1,
        // so it is capped here.
        if (NPCScript.stats[NPCStatName.Energy] > 1)
        {
            NPCScript.stats[NPCStatName.Energy] = 1;
        }

        // Cleared so a cancel request does not carry over to the next activity.
        interruptExecution = false;
    }
}
