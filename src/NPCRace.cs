/*
 * Races that an NPC can belong to.
 */
using UnityEngine;

public enum NPCRace
{
    Human,
    Elf,
    Dwarf,
    Hobit,
    Orc
}
