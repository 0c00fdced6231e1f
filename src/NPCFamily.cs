/*
 * Groups the living NPCs of one lineage into a household and keeps the manager's family registry
 * in step. The constructor registers the family under a new ID and then walks down from the head.
 * Each visited NPC and its living partner leave any old family and join this one. Living children
 * of the same lineage are queued for the same treatment. RemoveMember detaches an NPC and drops
 * the family from the registry once it has no members left.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCFamily
{
    public List<NPC> familyMembers;
    public NPCLineage npcLineage;
    public List<Zone> ownedZones;
    public NPC familyHead;
    public int familyID;

    public NPCFamily (NPCLineage npcLineage, NPC familyHead)
    {
        this.familyHead = familyHead;
        this.npcLineage = npcLineage;
        this.familyID = NPCManager.instance.GetNewNPCFamilyID ();
        familyMembers = new List<NPC> ();
        ownedZones = new List<Zone> ();
        NPCManager.instance.NPCFamilyDatabase.Add (this.familyID, this);

        var familyMembersToAdd = new List<NPC> ();
        familyMembersToAdd.Add (familyHead);

        // This is a breadth-first queue: partners are moved but not queued, so only the head's
        // line of descent is followed.
        while (familyMembersToAdd.Count != 0) {
            NPC temp_member = familyMembersToAdd [0];
            familyMembersToAdd.RemoveAt (0);
            if (temp_member.family != null) {
                temp_member.family.RemoveMember (temp_member);
            }
            temp_member.family = this;
            familyMembers.Add (temp_member);

            if (temp_member.partner != null) {
                if (temp_member.partner.alive) {
                    if (temp_member.partner.family != null) {
                        temp_member.partner.family.RemoveMember (temp_member.partner);
                    }
                    temp_member.partner.family = this;
                    familyMembers.Add (temp_member.partner);
                }
            }

            if (temp_member.children != null) {
                foreach (NPC child in temp_member.children) {
                    if (child.alive && child.lineage.lineageID == npcLineage.lineageID) {
                        familyMembersToAdd.Add (child);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false and changes nothing when the NPC belongs to another family or none.
    /// </summary>
    public bool RemoveMember (NPC member)
    {
        if (member.family == this) {
            member.family = null;
            familyMembers.Remove (member);
            // An emptied family is unregistered, which can also happen to an old family while this
            // one is being built.
            if (familyMembers.Count == 0) {
                NPCManager.instance.NPCFamilyDatabase.Remove (this.familyID);
            }
            return true;
        }
        return false;
    }
}
