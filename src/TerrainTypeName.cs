/*
 * Eight serializable terrain types, with Undefined as the zero default.
 */
using System;

[Serializable]
public enum TerrainTypeName
{
    Undefined,
    Clay,
    Sand,
    Water,
    Grass,
    Snow,
    Forest,
    Mountain
}
