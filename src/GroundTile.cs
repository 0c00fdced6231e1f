/*
 * Kinds of ground cell, with NONE as the first value.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public enum GroundTile {NONE, GRASS, DESERT, SNOW ,SWAMP, WOOD_FLOOR, CAVE_FLOOR, COBBLESTONE_BLOCK, COBBLESTONE_FLOOR, COBBLESTONE_ROAD}
