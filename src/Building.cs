/*
 * Unity component holding one building's id, tile sets, size values, completion flag and rooms.
 */
using System.Collections.Generic;
using UnityEngine;

public class Building : MonoBehaviour
{
    public int id;
    
    public int buildigSize;
    public int sizeRatio;

    public bool complete;

    public BuildingTiles buildingTiles;
    public List<Zone> rooms;
}
