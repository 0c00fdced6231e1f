/*
 * Holds a profession's name, icon and level; NPC keys its professions dictionary by that name.
 */
using UnityEngine.UI;
using UnityEngine;

public class NPCProfession
{
    public NPCProfessionName name;
    public Sprite icon;
    public int lvl;

    public NPCProfession(NPCProfessionName name, Sprite icon, int lvl)
    {
        this.name = name;
        this.icon = icon;
        this.lvl = lvl;
    }
}
