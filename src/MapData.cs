using UnityEngine;

/// <summary>
/// Per-tile state. Each layer keeps its GameObject and script side by side, and both are null while
/// the tile has nothing on that layer.
/// </summary>
public class MapData {
    // TERRAIN DATA
    public TerrainTypeName terrainType;
    public byte friction;
    public bool reserved = false;

    // STRUCTURE DATA
    public GameObject structureObject = null;
    public Structure structureScript = null;

    // ZONE DATA
    public GameObject zoneObject = null;
    public Zone zoneScript = null;

    // BUILDING DATA
    public GameObject buildingObject = null;
    public Building buildingScript = null;

    // OPTIONAL DATA
    public int wallSupportIndex = 0;
}
