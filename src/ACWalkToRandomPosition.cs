/*
 * Picks a nearby cell with non-zero friction for a bored NPC, then waits there for a random span
 * of game time. CalculateContext samples around the last chosen cell while the NPC is within 5 of
 * it, and around the start otherwise. ExecuteActivity is a coroutine that sets executedSuccessfuly
 * once the wait ends, unless interruptExecution stops it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ACWalkToRandomPosition : NPCActivity
{
    Vector3Int lastPos;

    public ACWalkToRandomPosition(NPC NPCScript) : base(NPCScript)
    {
        this.activityName   = NPCActivityName.WalkToRandomPosition;
        this.effects.Add("isBored", false);
        this.prerequisities.Add("isBored", true);
        this.weight = 4;
    }

    public override ContextPoints CalculateContext(Vector3Int start)
    {
        Vector3Int target = Vector3Int.zero;
        int tries = 0;
        
        bool useLastPos;
        if (Vector3Int.Distance(this.lastPos, start) < 5)
            useLastPos = true;
        else
            useLastPos = false;

        while (target == Vector3Int.zero)
        {
            int x, y;
            if (useLastPos)
            {
                // Integer Random.Range excludes the upper bound, so lastPos (12, 11) yields x from
                // 10 to 13 and y from 9 to 12.
                x = UnityEngine.Random.Range(this.lastPos.x - 2, this.lastPos.x + 2);
                y = UnityEngine.Random.Range(this.lastPos.y - 2, this.lastPos.y + 2);
            }
            else
            {
                x = UnityEngine.Random.Range(start.x - 2, start.x + 2);
                y = UnityEngine.Random.Range(start.y - 2, start.y + 2);
            }

            // With x and y kept at least 1, target can never equal the zero sentinel, so only a
            // cell with zero friction repeats the loop.
            if (x < 1) x = 1;
            if (y < 1) y = 1;
            if (x >= WorldManager.instance.columns) x = WorldManager.instance.columns - 1;
            if (y >= WorldManager.instance.rows) y = WorldManager.instance.rows - 1;

            target = new Vector3Int(x, y, start.z);

            if (WorldManager.instance.mapData[target.x, target.y].friction == 0)
            {
                target = Vector3Int.zero;
                tries++;
                // After eleven rejected cells the method gives up and returns zero ContextPoints.
                if (tries > 10)
                    return new ContextPoints(Vector3Int.zero, Vector3Int.zero);
            }
        }

        if (!useLastPos)
            this.lastPos = target;

        return new ContextPoints(target, target);
    }

    float timePassed = 0;

    public override IEnumerator ExecuteActivity(Vector3Int targetPos)
    {
        this.executedSuccessfuly = false;
        this.timePassed = 0;
        // Between 60 and 300, compared against the sum of the game-time deltas.
        float timeToBore = UnityEngine.Random.Range(1f, 5f) * 60f;
        do
        {
            this.timePassed += GameManager.instance.GetGameTimeSecondsDelta();
            if (this.timePassed >= timeToBore)
            {
                this.executedSuccessfuly = true;
                break;
            }
            yield return null;
        } while (!this.interruptExecution && !this.executedSuccessfuly);

        // Cleared so that the flag does not cut short the next run.
        this.interruptExecution = false;
    }
}
