/*
 * Traits that can be given to an NPC.
 */
using UnityEngine;

public enum NPCPerk
{
    Brewmaster,
    Healer,
    Talker,
    Lucky,
    Unlucky
}
