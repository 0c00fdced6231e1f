/*
 * Keys for the true or false states the NPC planner tracks.
 */
using UnityEngine;

public enum GOAPStateNames
{
    isHungry,
    isRaining
}
