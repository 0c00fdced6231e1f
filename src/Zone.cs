using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// owner is null when the land is chattel; the socage, stewardry and feefarm numbers only matter
/// for tenure types that use them.
/// </summary>
public class ZoneTenure
{
    public NPC owner; //null if chattel
    public TenureType type;

    //feudal numbers and modifiers are ignored in simple type
    public int socagePercentage; // % of annual income
    public int stewardrySalary; // [salary] = [land size]
    public int feefarmFee; // [fee] = [land size][building desirability]

    public ZoneTenure() { }

}

public class Zone : MonoBehaviour
{
    public string zoneRPName;
    public ZoneAsset zoneType;
    public ZoneTenure tenure;
    public IZoneBehavior zoneBehavior;
    public int id; //identification number = time of creation / used as zone color at ZoneBorders

    //prefab.RoomScript
    public bool outdoor;
    public bool open;
    public bool owned;
    public bool highlighted;
    public bool selected;
    public int maxResidents = 0; //how many NPCs can live here -> need to set manually for now since no way to increase this

    public Building building;

    public List<Vector3Int> roomTiles;
    public Dictionary<StructureName, List<Structure>> structures;
    public List<Vector3Int> mountainTiles;
    public List<NPC> residents;

    /// <summary>
    /// Range limits for the tenure terms, e.g. socage between 20 and 80 percent of annual income.
    /// </summary>
    public static int minSocagePercentage = 20;
    public static int maxSocagePercentage = 80;
    public static int minStewardrySalary = 8;
    public static int maxStewardrySalary = 15;
    public static int minFeefarmFee = 10;
    public static int maxFeefarmFee = 30;

    public void Awake()
    {
        roomTiles = new List<Vector3Int>();
        residents = new List<NPC>();
        structures = new Dictionary<StructureName, List<Structure>>();
        building = null;
        maxResidents = 0;
    }

    //Adds structure to the structures library and assigns activity to household members
    public void AddZoneStructure(Structure structure)
    {
        // Each structure is one source of its activities (NPC counts them, as the tenure grant
        // does), so a second structure of the same kind adds them again and its removal leaves
        // the first one's.
        if (structures.ContainsKey(structure.structureAsset.structureName))
        {
            structures[structure.structureAsset.structureName].Add(structure);
        }
        else
        {
            structures.Add(structure.structureAsset.structureName, new List<Structure>() { structure });
        }
        // owned requires tenure.owner to be set; an owned zone with a null owner throws here.
        if(owned) //add structure related activities to the NPCs
        {
            foreach(NPC n in tenure.owner.family.familyMembers)
            {
                foreach(NPCActivityName activity in structure.structureBehavior.GetStructureActivities() )
                {
                    n.AddActivity(activity);
                }
            }
        }
    }
    public void RemoveZoneStructure(Structure structure)
    {
        if (structures.ContainsKey(structure.structureAsset.structureName))
        {
            structures[structure.structureAsset.structureName].Remove(structure);

            if (owned) //remove structure related activities from the NPCs
            {
                foreach (NPC n in tenure.owner.family.familyMembers)
                {
                    foreach (NPCActivityName activity in structure.structureBehavior.GetStructureActivities())
                    {
                        n.RemoveActivity(activity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the 4-connected groups of roomTiles; a zone that is one piece gives one list, an
    /// empty zone gives an empty result. Contains on lists makes this quadratic in tile count.
    /// </summary>
    public List<List<Vector3Int>> DFSSplitSearch()
    {
        Vector3Int currentCell;
        List<Vector3Int> cellsToTest = new List<Vector3Int>();
        List<List<Vector3Int>> searchResults = new List<List<Vector3Int>>();

        //createing new vector3Ints in case another script is using those at the same time and changing their values -> leads to bad results 
        //creating a copy of the roomTiles since original will be changed during DFSSearch
        List<Vector3Int> unfinishedTiles = new List<Vector3Int>();
        foreach (Vector3Int i in roomTiles)
            unfinishedTiles.Add(new Vector3Int(i.x, i.y, i.z));

        while(unfinishedTiles.Count != 0)
        {
            List<Vector3Int> localResult = new List<Vector3Int>();
            // Seeds each new group with any tile not yet assigned; cellsToTest is always empty at
            // this point.
            cellsToTest.Add(unfinishedTiles[0]);
            while (cellsToTest.Count != 0)
            {
                currentCell = cellsToTest[cellsToTest.Count - 1];
                cellsToTest.RemoveAt(cellsToTest.Count - 1);
                // A cell can be pushed more than once before it is popped, so duplicates are
                // skipped here.
                if (!localResult.Contains(currentCell))
                {
                    localResult.Add(currentCell);
                    unfinishedTiles.Remove(currentCell);
                    if (unfinishedTiles.Count != 0) //if the unfinished tiles are empty do not check for them to child other results
                    {
                        for (int i = 0; i < 4; i++) //if the DIRECTLY adjacent is in tiles of this ROOM, then add to cellsToTest
                        {
                            // z is forced to 0, so tiles are matched on a single layer.
                            Vector3Int posToCheck = new Vector3Int(currentCell.x + Dictionaries.directions[i, 0], currentCell.y + Dictionaries.directions[i, 1], 0);
                            if(unfinishedTiles.Contains(posToCheck))
                                cellsToTest.Add(posToCheck);
                        }
                    }
                }
            }
            searchResults.Add(localResult);
        }
        return searchResults;
    }
    //color of a single tile
    public void RefreshRendering()
    {
        foreach (Vector3Int i in roomTiles)
        {
            BuildManager.instance.zonesTilemap.RefreshTile(new Vector3Int(i.x, i.y, 0));
        }
        // highlighted is cleared first because ToggleHighlighted ignores calls that do not change
        // the state; this reapplies the full-alpha color after RefreshTile resets it.
        if (highlighted)
        {
            highlighted = false; //force recolor
            ToggleHighlighted(true);
        }
    }

    public void ToggleSelected(bool value)
    {
        if(this.selected != value)
        {
            selected = value;
            if (selected)
            {
                ToggleHighlighted(true);
            }
            else
            {
                ToggleHighlighted(false);
            }
        }
    }

    public void ToggleHighlighted(bool value)
    {
        if(this.highlighted != value)
        {
            // A selected zone stays highlighted: a request to unhighlight is ignored while
            // selected, so ToggleSelected(false) clears selected before unhighlighting.
            if(!selected || value) //unhighlight selected zone
            {
                highlighted = value;
                if (highlighted)
                {
                    Color newColor = zoneType.zoneTile.color;
                    // Highlighted tiles use alpha 1, normal tiles alpha 0.5, keeping the zone
                    // tile's own RGB.
                    newColor.a = 1;
                    foreach (Vector3Int i in roomTiles)
                    {
                        BuildManager.instance.zonesTilemap.SetColor(new Vector3Int(i.x, i.y, 0), newColor);
                    }
                }
                else
                {
                    Color newColor = zoneType.zoneTile.color;
                    newColor.a = 0.5f;
                    foreach (Vector3Int i in roomTiles)
                    {
                        BuildManager.instance.zonesTilemap.SetColor(new Vector3Int(i.x, i.y, 0), newColor);
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// Tenure, building and maxResidents of the merged zone are not carried over; only tiles,
    /// residents and structures are.
    /// </summary>
    public bool MergeRooms(Zone roomToMerge)
    {
        //combine all shared datafields
        roomTiles.AddRange(roomToMerge.roomTiles);

        residents.AddRange(roomToMerge.residents);
        foreach (var pair in roomToMerge.structures)
        {
            if (structures.ContainsKey(pair.Key)) structures[pair.Key].AddRange(pair.Value);
            else structures.Add(pair.Key, pair.Value);
        }
        
        foreach (Vector3Int i in roomToMerge.roomTiles)
        {
            // Each merged tile's map cell must point at this zone before the other object is
            // destroyed, or it would keep a reference to a destroyed zone.
            WorldManager.instance.mapData[i.x, i.y].zoneObject = this.gameObject;
            WorldManager.instance.mapData[i.x, i.y].zoneScript = this;
        }
        // Unity's Destroy takes effect at the end of the frame, so roomToMerge is still readable
        // for the rest of this frame.
        Destroy(roomToMerge.gameObject);
        return true;
    }
}
