/*
 * A named, numbered set of NPCs; GetAliveMembers builds a new list of those still alive and leaves
 * lineageMembers unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCLineage
{
    public List<NPC> lineageMembers;
    public List<NPCFamily> lineageFamilies;
    public string lineageName;
    public int lineageID;

    public NPCLineage (string lineageName, int lineageID)
    {
        lineageMembers = new List<NPC> ();
        this.lineageName = lineageName;
        this.lineageID = lineageID;
    }

    /// <summary>
    /// Returns an empty list when no member is alive.
    /// </summary>
    public List<NPC> GetAliveMembers ()
    {
        var aliveNPCs = new List<NPC> ();
        foreach (NPC npc in lineageMembers) {
            if (npc.alive) {
                aliveNPCs.Add (npc);
            }
        }
        return aliveNPCs;
    }
}
