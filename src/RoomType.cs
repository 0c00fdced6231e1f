/*
 * Editor-created build menu asset for one kind of room, painted as floor tiles on the rooms
 * tilemap. Placing a tile first detaches pos from any room of another kind. It then joins the tile
 * to a neighbouring room of the same kind and merges any further same-kind neighbours into it; if
 * there is no such neighbour, it starts a new one-tile room. A room is referenced from map cells,
 * from BuildManager's room list and under its room holder, and these are updated together here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

[CreateAssetMenu(fileName = "RoomType", menuName = "Build Objects/RoomType", order = 3)]
public class RoomType : ScriptableObject , IBuildMenuAsset
{
    public FloorTile roomTile;
    public RoomName roomName;
    public RoomCategory roomCategory;
    public IRoomBehavior roomBehavior;//Cechy pokoju
    public RotationSettings rotationSettings;
    public NPC owner;
    public bool mustBeIndoor;

    public string GetName() {
        return LocalizationManager.instance.GetDisplayName(roomName);
    }

    public Sprite GetMenuGraphics() {
        return roomTile.sprite;
    }

    public Color GetTileSpriteColor()
    {
        return roomTile.color;
    }

    public PlayerManagerState GetBuildState() {
        return PlayerManagerState.BuildFloor;
    }

    public RotationSettings GetRotationSettings() {
        return rotationSettings;
    }

    public Tile GetTile() {
        return roomTile;
    }

    public void BindPrefab() {
    }

    public string GetSortingLayerName()
    {
        return "Rooms";
    }
    
    public bool CreateInstanceOf(Vector3Int pos) {

        Vector3Int neighbourPos;
        Room currentRoomScript;
        Room firstRoomScript = null;

        currentRoomScript = WorldManager.instance.mapData[pos.x, pos.y].roomScript;
        if (currentRoomScript != null)
        {
            // Repainting a tile with its own room kind changes nothing and skips the tilemap write
            // below.
            if (currentRoomScript.roomType.roomName == roomName) 
            {
              return true;
            }
            else
            {
                // After this removal the cell still points at the old room. It is overwritten
                // further down, either by a joined neighbour or by a new room.
                currentRoomScript.roomTiles.Remove(pos);
                // A room left with no tiles is removed from the list, unlinked from this cell and
                // destroyed. Destroy takes effect at the end of the frame.
                if (currentRoomScript.roomTiles.Count == 0)
                {
                    BuildManager.instance.roomsList.Remove((currentRoomScript.gameObject));
                    WorldManager.instance.mapData[pos.x, pos.y].roomObject = null;
                    WorldManager.instance.mapData[pos.x, pos.y].roomScript = null;
                    Destroy(currentRoomScript.gameObject);
                }
            }
        }

        // Checks the four side neighbours inside the map; the first matching room takes the tile
        // and any other matching room with a different id is merged into it.
        for (int i=0;i <4;i++) {
            currentRoomScript = null;
            neighbourPos = new Vector3Int(pos.x + Dictionaries.directions[i, 0], pos.y + Dictionaries.directions[i, 1], 0);
            if (!WorldManager.IsWithinMapBoundaries(neighbourPos))
                continue;
            currentRoomScript = WorldManager.instance.mapData[neighbourPos.x, neighbourPos.y].roomScript;
            // Ids are compared so that a room reached from two sides is not merged into itself.
            if( currentRoomScript != null && currentRoomScript.roomType.roomName == roomName) {
                if( firstRoomScript == null) {
                    firstRoomScript = currentRoomScript;
                    firstRoomScript.roomTiles.Add(pos);
                    WorldManager.instance.mapData[pos.x, pos.y].roomObject = firstRoomScript.gameObject;
                    WorldManager.instance.mapData[pos.x, pos.y].roomScript = firstRoomScript;
                }else if(currentRoomScript.id != firstRoomScript.id)
                    firstRoomScript.MergeRooms(currentRoomScript);
            }
        }

        if( firstRoomScript == null) // Jeśli żaden pokój nie stoi obok nowego pokoju
            BuildRoomAtPos(pos);

        // Runs after the room data is settled, for both joined rooms and new rooms.
        BuildManager.instance.roomsTilemap.SetTile(pos, roomTile);

        return true;
    }  

    /// <summary>
    /// Creates a one-tile room with the next id under the room holder, registers it and stores it in
    /// the map cell at pos.
    /// </summary>
    public Room BuildRoomAtPos(Vector3Int pos) {
            GameObject roomCenterPrefabCopy = GameObject.Instantiate(BuildManager.instance.roomPrefab);

            roomCenterPrefabCopy.transform.SetParent(BuildManager.instance.roomTransformHolder);
            
            Room roomScript = roomCenterPrefabCopy.GetComponent<Room>();

            // The counter is post-incremented: with a counter of 5, this room gets id 5 and the
            // next room gets 6.
            roomScript.id = BuildManager.instance.roomIdCounter++;
            roomScript.roomTiles.Add(pos);
            roomScript.roomType = this;
           
            BuildManager.instance.roomsList.Add(roomCenterPrefabCopy);

            WorldManager.instance.mapData[pos.x, pos.y].roomObject = roomCenterPrefabCopy;
            WorldManager.instance.mapData[pos.x, pos.y].roomScript = roomScript;

            return roomScript;
        }
}
