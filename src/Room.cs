/*
 * Holds a room's grid cells, structures, residents and inventory, which Awake creates empty so
 * other code can add to them; merging moves all of them from another room into this one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room : MonoBehaviour
{
    
    public RoomType roomType; 
    public int id;
    public bool outdoor;
    public bool open;
    public Building building;
    public List<Vector3Int> roomTiles;
    public List<GameObject> structures;
    public List<NPC> residents;
    public Inventory inventory;
    public int maxResidents;
    public void Awake()
    {
        // Replaces any values set before Awake with empty collections, no building and a resident
        // capacity of zero.
        roomTiles = new List<Vector3Int>();
        residents = new List<NPC>();
        inventory = new Inventory();
        structures = new List<GameObject>();
        building = null;
        maxResidents = 0;
    }
    
    public bool AddStructure(GameObject structure)
    {
        // Duplicates are allowed and the result is always true.
        structures.Add(structure);
        return true;
    }
    public bool RemoveStructure(GameObject structure)
    {
        // List.Remove drops only the first match and reports whether one was found.
        if (structures.Remove(structure))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Takes over the other room's tiles, residents, structures and inventory, points its map cells
    /// at this room, then drops its GameObject from the rooms list and destroys it. Always returns true.
    /// </summary>
    public bool MergeRooms(Room roomToMerge)
    {
        roomTiles.AddRange(roomToMerge.roomTiles);
        residents.AddRange(roomToMerge.residents);
        structures.AddRange(roomToMerge.structures);
        Debug.Log(roomToMerge.inventory);
        inventory.MergeInventory(roomToMerge.inventory);
        // Cells are remapped by x and y only, and before the other room is destroyed, so every
        // cell listed for the absorbed room points at this room once it is gone.
        foreach (Vector3Int tile in roomToMerge.roomTiles)
        {
            WorldManager.instance.mapData[tile.x, tile.y].roomObject = this.gameObject;
            WorldManager.instance.mapData[tile.x, tile.y].roomScript = this;
        }
        BuildManager.instance.roomsList.Remove(roomToMerge.gameObject);
        Destroy(roomToMerge.gameObject);
        return true;
    }
    

}
