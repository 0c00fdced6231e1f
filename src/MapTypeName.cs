/*
 * Seven serializable map type names; Lake is zero and so the default.
 */
using System;

[Serializable]
public enum MapTypeName
{
    Lake,
    Forest,
    Mountains,
    Fields,
    Hills,
    Swamp,
    Sea
}
